/*
 * Simulation reply for a renegotiation: contract_number, amortization_type, reference date,
 * discount and amount percentages, and affected installments. The installments are typed as
 * QiTechRenegInstallmentKeysResponse, so each carries a due date and amounts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechResponseSimulacaoRenegociacao
    {
        [DataMember]
        public String contract_number { get; set; }
        [DataMember]
        public String amortization_type { get; set; }
        /// <summary>
        /// DateTime here, while the request sends reference_date as a string.
        /// </summary>
        [DataMember]
        public DateTime reference_date { get; set; }
        [DataMember]
        public List<QiTechRenegInstallmentKeysResponse> affected_installments { get; set; }
        [DataMember]
        public Double discount_percentage { get; set; }
        [DataMember]
        public Double amount_percentage { get; set; }
        
        //pending_card_balance somente para type == NAO_FINANCEIRO, o que não é o caso hoje
    }
}
