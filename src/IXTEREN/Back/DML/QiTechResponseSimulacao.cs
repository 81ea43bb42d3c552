/*
 * Maps the simulation reply and some related debt-query types. The root QiTechResponseSimulacao
 * wraps QiTechResponseSimulacaoData, which holds the loan terms and a disbursement_options list.
 * Each option carries its own installment schedule, contract fees, external fees, IOF totals and
 * prefixed interest rate. The data level keeps its own prefixed rate and
 * final_disbursement_amount. The ConsultaDivida classes are not marked [Serializable], unlike the
 * simulation classes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// [Serializable] lets this tree also go through runtime serialization besides the data
    /// contract path. Every nested simulation type carries it too, so the whole graph stays
    /// serializable.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacao
    {
        [DataMember]
        public QiTechResponseSimulacaoData data { get; set; }
        [DataMember]
        public DateTime event_datetime { get; set; }
        [DataMember]
        public String key { get; set; }
        [DataMember]
        public String status { get; set; }
        [DataMember]
        public String type { get; set; }
    }
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoData
    {
        [DataMember]
        public List<QiTechResponseSimulacaoDataDisbursementOptions> disbursement_options { get; set; }
        /// <summary>
        /// interest_grace_period is a Double, while principal_grace_period is an int.
        /// </summary>
        [DataMember]
        public Double interest_grace_period { get; set; }
        [DataMember]
        public int interest_payment_month_period { get; set; }
        [DataMember]
        public String interest_type { get; set; }
        [DataMember]
        public String issue_date { get; set; }
        [DataMember]
        public int number_of_installments { get; set; }
        [DataMember]
        public String operation_type { get; set; }
        [DataMember]
        public String post_fixed_interest_base { get; set; }
        /// <summary>
        /// Nullable, unlike the other numeric terms here, so a reply without a post-fixed rate
        /// leaves null rather than 0.
        /// </summary>
        [DataMember]
        public Double? post_fixed_interest_rate { get; set; }
        /// <summary>
        /// Same rate type as each option's prefixed_interest_rate.
        /// </summary>
        [DataMember]
        public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }
        [DataMember]
        public int principal_amortization_month_period { get; set; }
        [DataMember]
        public int principal_grace_period { get; set; }
        [DataMember]
        public String requester_key { get; set; }
        /// <summary>
        /// Non-nullable here but nullable on each disbursement option, so only the option-level
        /// value can show that the reply left it out.
        /// </summary>
        [DataMember]
        public Double final_disbursement_amount { get; set; }
    }

    /// <summary>
    /// Contract fee line: amount with its amount_type, plus fee_amount and fee_type.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoDataFees
    {
        [DataMember]
        public Double amount { get; set; }
        [DataMember]
        public String amount_type { get; set; }
        [DataMember]
        public Double fee_amount { get; set; }
        [DataMember]
        public String fee_type { get; set; }
    }

    /// <summary>
    /// One disbursement scenario. Totals such as issue_amount, disbursed_issue_amount, total_iof,
    /// iof_amount and contract_fee_amount sit beside the fee and installment lists.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoDataDisbursementOptions
    {
        [DataMember]
        public Double annual_cet { get; set; }
        [DataMember]
        public Double assignment_amount { get; set; }
        [DataMember]
        public Double cet { get; set; }
        [DataMember]
        public Double contract_fee_amount { get; set; }
        [DataMember]
        public List<QiTechResponseSimulacaoDataFees> contract_fees { get; set; }
        /// <summary>
        /// Each external fee splits into tax parts (pis, cofins, csll, irrf) and net amounts.
        /// </summary>
        [DataMember]
        public List<QiTechResponseSimulacaoExternalFees> external_contract_fees { get; set; }
        [DataMember]
        public Double disbursed_issue_amount { get; set; }
        [DataMember]
        public Double? final_disbursement_amount { get; set; }
        /// <summary>
        /// Dates such as disbursement_date and first_due_date arrive as strings and are not parsed
        /// here, unlike event_datetime on the root.
        /// </summary>
        [DataMember]
        public String disbursement_date { get; set; }
        [DataMember]
        public Double external_contract_fee_amount { get; set; }
        [DataMember]
        public String first_due_date { get; set; }
        /// <summary>
        /// Installment schedule for this option only.
        /// </summary>
        [DataMember]
        public List<QiTechResponseSimulacaoInstallments> installments { get; set; }
        [DataMember]
        public Double total_iof { get; set; }
        [DataMember]
        public Double iof_amount { get; set; }
        [DataMember]
        public Double issue_amount { get; set; }
        [DataMember]
        public Double net_external_contract_fee_amount { get; set; }
        [DataMember]
        public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }
        [DataMember]
        public Double total_pre_fixed_amount { get; set; }
    }
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoExternalFees
    {
        [DataMember]
        public Double amount { get; set; }
        [DataMember]
        public Double amount_released { get; set; }
        [DataMember]
        public Double cofins_amount { get; set; }
        [DataMember]
        public Double csll_amount { get; set; }
        [DataMember]
        public String description { get; set; }
        [DataMember]
        public Double fee_amount { get; set; }//taxa_nominal em juros
        [DataMember]
        public String fee_type { get; set; }
        [DataMember]
        public Double irrf_amount { get; set; }
        [DataMember]
        public Double net_fee_amount { get; set; }
        [DataMember]
        public Double pis_amount { get; set; }//não zeros
        [DataMember]
        public Double tax_amount { get; set; }
    }
    /// <summary>
    /// Debt-query counterpart of QiTechResponseSimulacaoExternalFees with the same amounts. Here
    /// fee_type is an object holding an enumerator string, and rebate_account is added. A payload
    /// shaped for one class does not fit the other, because fee_type changes from a string to an
    /// object.
    /// </summary>
    [DataContractAttribute]
    public class QiTechResponseConsultaDividaExternalFees
    {
        [DataMember]
        public Double amount { get; set; }
        [DataMember]
        public Double amount_released { get; set; }
        [DataMember]
        public Double cofins_amount { get; set; }
        [DataMember]
        public Double csll_amount { get; set; }
        [DataMember]
        public String description { get; set; }
        [DataMember]
        public Double fee_amount { get; set; }//taxa_nominal em juros
        [DataMember]
        public QiTechResponseConsultaDividaFeeType fee_type { get; set; }
        [DataMember]
        public Double irrf_amount { get; set; }
        [DataMember]
        public Double net_fee_amount { get; set; }
        [DataMember]
        public Double pis_amount { get; set; }//não zeros
        [DataMember]
        public Double tax_amount { get; set; }
        [DataMember]
        public QiTechPropostaFinancialRebateBankAccount rebate_account { get; set; }
    }
    [DataContractAttribute]
    public class QiTechResponseConsultaDividaFeeType
    {
        [DataMember]
        public String enumerator { get; set; }
    }
    /// <summary>
    /// One row of an option's schedule, numbered by installment_number and identified by
    /// installment_key. post_fixed_amount is its only nullable amount, so a row without it reads
    /// null rather than 0.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoInstallments
    {
        [DataMember]
        public String business_due_date { get; set; }
        [DataMember]
        public int calendar_days { get; set; }
        [DataMember]
        public String due_date { get; set; }
        [DataMember]
        public Double due_principal { get; set; }
        [DataMember]
        public Boolean has_interest { get; set; }
        [DataMember]
        public String installment_key { get; set; }
        [DataMember]
        public int installment_number { get; set; }
        /// <summary>
        /// The status arrives as an object with enumerator and translation_path strings, not as a
        /// bare string.
        /// </summary>
        [DataMember]
        public QiTechResponseSimulacaoInstallmentStatus installment_status { get; set; }
        [DataMember]
        public Double? post_fixed_amount { get; set; }
        [DataMember]
        public Double pre_fixed_amount { get; set; }
        [DataMember]
        public Double principal_amortization_amount { get; set; }
        [DataMember]
        public Double tax_amount { get; set; }
        [DataMember]
        public Double total_amount { get; set; }
        [DataMember]
        public Double present_amount { get; set; }
        [DataMember]
        public Double workdays { get; set; }
    }
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoInstallmentStatus
    {
        [DataMember]
        public String enumerator { get; set; }
        [DataMember]
        public String translation_path { get; set; }
    }
    /// <summary>
    /// Wraps debt_payment, a list whose entries carry only financial_institution_code_number.
    /// </summary>
    [DataContractAttribute]
    public class QiTechResponseConsultaDividaTransferExtraFields
    {
        [DataMember]
        public List<QiTechResponseConsultaDividaTransferExtraFieldsDebt> debt_payment { get; set; }
    }
    [DataContractAttribute]
    public class QiTechResponseConsultaDividaTransferExtraFieldsDebt
    {
        [DataMember]
        public String financial_institution_code_number { get; set; }
    }
    /// <summary>
    /// Gives the rate in three periods: annual, daily and monthly. The same type serves both the
    /// data level and each disbursement option.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class QiTechResponseSimulacaoInterestRate
    {
        [DataMember]
        public Double annual_rate { get; set; }
        [DataMember]
        public Double daily_rate { get; set; }
        [DataMember]
        public Double monthly_rate { get; set; }//Taxa do IPCA para Siape

    }
}
