/*
 * Result of creating a renegotiation: proposal and contract identifiers, status, the amount to
 * pay, a reference date, the affected installments and a nested payment object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechResponseCriacaoRenegociacao
    {
        [DataMember]
        public String proposal_key { get; set; }
        [DataMember]
        public String contract_number { get; set; }
        [DataMember]
        public String proposal_status { get; set; }
        /// <summary>
        /// Non-nullable, so a reply without payment_amount reads as 0.
        /// </summary>
        [DataMember]
        public Double payment_amount { get; set; }
        /// <summary>
        /// DateTime here, while the creation request sends reference_date as a string.
        /// </summary>
        [DataMember]
        public DateTime reference_date { get; set; } //Data de referência para criação
        [DataMember]
        public QiTechRenegociacaoPayment payment { get; set; }
        [DataMember]
        public List<QiTechRenegInstallmentKeys> affected_installments { get; set; }
        //pending_card_balance somente para card amortization type
        //discount_installments_amount discount_installments somente para amortization type NAO_FINANCEIRO


    }
    /// <summary>
    /// Holds the two payment forms as strings; either stays null if the reply leaves it out.
    /// </summary>
    [DataContractAttribute]
    public class QiTechRenegociacaoPayment
    {
        [DataMember]
        public String digitable_line { get; set; }
        [DataMember]
        public String qr_code_url { get; set; }
    }
}
