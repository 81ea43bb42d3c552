/*
 * Describes the renegotiation simulation request and the installment key types it shares with the
 * other renegotiation contracts. The request lists affected installments as
 * QiTechRenegInstallmentKeys objects, each holding only installment_key. The response-side
 * subclass adds due_date, present_amount and total_amount.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechRequestSimulacaoRenegociacao
    {
        [DataMember]
        public String contract_number { get; set; }
        [DataMember]
        public String amortization_type { get; set; }
        [DataMember]
        public String reference_date { get; set; } //Data de referência para simulação
        [DataMember]
        public List<QiTechRenegInstallmentKeys> installments { get; set; }
        /// <summary>
        /// Non-nullable, so it is always sent, as 0 when no discount is given.
        /// </summary>
        [DataMember]
        public Double discount_percentage { get; set; }

        //amortization_installments somente para type == NAO_FINANCEIRO, o que não é o caso hoje

    }
    [System.Runtime.Serialization.DataContract]
    public class QiTechRenegInstallmentKeys
    {
        [System.Runtime.Serialization.DataMember]
        public String installment_key { get; set; }
    }

    /// <summary>
    /// Used by QiTechResponseSimulacaoRenegociacao.affected_installments. The amounts are nullable,
    /// so absent values stay null instead of becoming 0.
    /// </summary>
    public class QiTechRenegInstallmentKeysResponse : QiTechRenegInstallmentKeys
    {
        /// <summary>
        /// The property name is PascalCase, but Name maps it to present_amount on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "present_amount")]
        public Double? PresentAmount { get; set; }
        
        [System.Runtime.Serialization.DataMember(Name = "installment_key")]
        public String installment_key { get; set; }
        
        [System.Runtime.Serialization.DataMember(Name = "due_date")]
        public String due_date { get; set; }
        
        [System.Runtime.Serialization.DataMember(Name = "total_amount")]
        public Double? total_amount { get; set; }

    }
}
