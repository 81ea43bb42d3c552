/*
 * Result of querying a renegotiation proposal: its key, contract_number, status, reference date
 * and affected installments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechResponseConsultaRenegociacao
    {
        [DataMember]
        public String proposal_key { get; set; }
        [DataMember]
        public String contract_number { get; set; }
        [DataMember]
        public String proposal_status { get; set; }
        /// <summary>
        /// Typed as DateTime, unlike the string reference_date in the requests, so the serializer
        /// must parse the returned date text.
        /// </summary>
        [DataMember]
        public DateTime reference_date { get; set; } //Data de referência para consulta
        [DataMember]
        public List<QiTechRenegInstallmentKeys> affected_installments { get; set; }
        //discount_installments_amount discount_installments somente para amortization type NAO_FINANCEIRO


    }
}
