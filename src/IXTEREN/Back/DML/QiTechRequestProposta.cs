/*
 * Defines the request-side data contracts for a proposal: a borrower record and a patch borrower
 * record, each with a nested phone and address; fine configuration; a rebate with its bank
 * account; Siape and Exercito collateral shapes; a bank account, an issuer account and a modality.
 * Each class is a bag of [DataMember] properties whose snake_case names become the wire field
 * names, unless a DataMember Name overrides one. Renaming a property therefore changes the
 * payload. Objects nest by reference: a borrower holds a QiTechPropostaBorrowerPhone and a
 * QiTechPropostaBorrowerAddress, a rebate holds its bank account, and each collateral holds its
 * own data object.
 */
using System;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Carries only operation_key; no other field goes on the wire for a plain refinance.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaRefinanced
    {
        [DataMember]
        public String operation_key { get; set; }//Chave de identificação do contrato origem do refinanciamento
        
    }
    /// <summary>
    /// The portability variant adds due_balance and original_deadline to the same operation_key.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaPortabilidadeRefinanced
    {
        [DataMember]
        public String operation_key { get; set; }//Chave de identificação do contrato origem da portabilidade
        [DataMember]
        public Double due_balance { get; set; }//Montante a ser liquidado no ato da portabilidade
        [DataMember]
        public int original_deadline { get; set; }//Prazo original do contrato a ser portado. Caso não disponibilizado, será utilizado valor definido na contratação convênio.

    }
    /// <summary>
    /// Full borrower record. The patch class below mirrors it but leaves out role_type, person_type
    /// and individual_document_number.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaBorrower
    {
        [DataMember]
        public String name { get; set; }
        [DataMember]
        public String email { get; set; }
        [DataMember]
        public QiTechPropostaBorrowerPhone phone { get; set; }
        [DataMember]
        public QiTechPropostaBorrowerAddress address { get; set; }
        [DataMember]
        public String role_type { get; set; }//Tipo de participação do cliente na operação => FIADOR GARANTIDOR DEVEDOR CODEVEDOR GARANTIDOR_SECUNDARIO FIADOR_SECUNDARIO
        [DataMember]
        public String birth_date { get; set; }
        [DataMember]
        public String mother_name { get; set; }
        [DataMember]
        public String person_type { get; set; }//PESSOA_FISICA PESSOA_JURIDICA
        [DataMember]
        public String gender { get; set; }
        [DataMember]
        public String nationality { get; set; }
        /// <summary>
        /// As a plain Boolean, is_pep is always serialized, so it sends false when never assigned;
        /// the patch class handles it differently.
        /// </summary>
        [DataMember]
        public Boolean is_pep { get; set; }
        [DataMember]
        public String marital_status { get; set; }
        [DataMember]
        public String individual_document_number { get; set; }
        [DataMember]
        public String document_identification_date { get; set; }
        [DataMember]
        public String document_identification_type { get; set; }
        [DataMember]
        public String document_identification_number { get; set; }

    }
    /// <summary>
    /// Lists the borrower fields a patch may change. is_pep is the one member whose unset state is
    /// kept out of the payload.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaPatchBorrower
    {
        [DataMember]
        public String name { get; set; }
        [DataMember]
        public String email { get; set; }
        [DataMember]
        public QiTechPropostaBorrowerPhone phone { get; set; }
        [DataMember]
        public QiTechPropostaBorrowerAddress address { get; set; }
        [DataMember]
        public String birth_date { get; set; }
        [DataMember]
        public String mother_name { get; set; }
        [DataMember]
        public String gender { get; set; }
        [DataMember]
        public String nationality { get; set; }
        /// <summary>
        /// A patch sends is_pep only when it has been set.
        /// </summary>
        private Boolean? _is_pep;
        /// <summary>
        /// Callers read and write this view. Reading it before any assignment yields false, so it
        /// cannot tell an unset value from false. The serializer ignores it, so the field is not
        /// written twice.
        /// </summary>
        [IgnoreDataMember]
        public Boolean is_pep { get { return _is_pep ?? false; } set { _is_pep = value; } }
        /// <summary>
        /// This private member carries the real wire value under the name is_pep. With
        /// EmitDefaultValue false it is skipped while null. An explicit false is still written,
        /// because the default of a Boolean? is null, not false.
        /// </summary>
        [DataMember(Name = "is_pep", EmitDefaultValue = false)]
        private Boolean? is_pep_sent { get { return _is_pep; } set { _is_pep = value; } }
        [DataMember]
        public String marital_status { get; set; }
        [DataMember]
        public String document_identification_date { get; set; }
        [DataMember]
        public String document_identification_type { get; set; }
        [DataMember]
        public String document_identification_number { get; set; }

    }
    /// <summary>
    /// All three parts are strings, so leading zeros in area_code or country_code are kept as
    /// given.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaBorrowerPhone
    {
        [DataMember]
        public String number { get; set; }
        [DataMember]
        public String area_code { get; set; }
        [DataMember]
        public String country_code { get; set; }

    }
    /// <summary>
    /// Both borrower classes share this address. Every part, including number and postal_code, is a
    /// string.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaBorrowerAddress
    {
        [DataMember]
        public String city { get; set; }
        [DataMember]
        public String state { get; set; }
        [DataMember]
        public String number { get; set; }
        [DataMember]
        public String street { get; set; }
        [DataMember]
        public String complement { get; set; }
        [DataMember]
        public String postal_code { get; set; }
        [DataMember]
        public String neighborhood { get; set; }

    }
    /// <summary>
    /// monthly_rate and contract_fine_rate are non-nullable, so they are sent as 0 when not set.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaFinancialFineConfiguration
    {
        [DataMember]
        public Double monthly_rate { get; set; }
        [DataMember]
        public String interest_base { get; set; }
        [DataMember]
        public Double contract_fine_rate { get; set; }

    }
    /// <summary>
    /// Pairs amount with the fee_type and amount_type strings, and nests the account in
    /// rebate_bank_account. The same account class is reused by
    /// QiTechResponseConsultaDividaExternalFees.rebate_account.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaFinancialRebate
    {
        [DataMember]
        public Double amount { get; set; }
        [DataMember]
        public String fee_type { get; set; }
        [DataMember]
        public String amount_type { get; set; }
        [DataMember]
        public QiTechPropostaFinancialRebateBankAccount rebate_bank_account { get; set; }

    }
    /// <summary>
    /// Unlike QiTechPropostaBankAccount, it has no account_type or transfer_method.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaFinancialRebateBankAccount
    {
        [DataMember]
        public String name { get; set; }
        [DataMember]
        public String bank_code { get; set; }
        [DataMember]
        public String account_digit { get; set; }
        [DataMember]
        public String branch_number { get; set; }
        [DataMember]
        public String account_number { get; set; }
        [DataMember]
        public String document_number { get; set; }

    }
    /// <summary>
    /// Siape collateral: a percentage, a collateral_type string and a nested data object.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaSiapeFinancialCollaterals
    {
        [DataMember]
        public Double percentage { get; set; }
        [DataMember]
        public QiTechPropostaSiapeFinancialCollateralsData collateral_data { get; set; }
        [DataMember]
        public String collateral_type { get; set; }

    }
    /// <summary>
    /// Shares reservation_type, reservation_method and registration_code with the Exercito data,
    /// and adds authority_code, pensioner_registration_code and the nested authority.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaSiapeFinancialCollateralsData
    {
        [DataMember]
        public String reservation_type { get; set; }//value de mock "INICIAL",
        [DataMember]
        public String reservation_method { get; set; } //value de mock "ELETRONICO"
        [DataMember]
        public String authority_code { get; set; } //value de mock "12"
        [DataMember]
        public String pensioner_registration_code { get; set; }
        [DataMember]
        public String registration_code { get; set; }
        [DataMember]
        public QiTechPropostaSiapeFinancialCollateralsDataAuthority authority { get; set; }
    }
    /// <summary>
    /// Reached only through QiTechPropostaSiapeFinancialCollateralsData.authority.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaSiapeFinancialCollateralsDataAuthority
    {
        [DataMember]
        public String description { get; set; }
        [DataMember]
        public String authority_document_number { get; set; }
    }
    /// <summary>
    /// Has the same outer keys as the Siape collateral (percentage, collateral_data,
    /// collateral_type); only the nested data type differs.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaExercitoFinancialCollaterals
    {
        [DataMember]
        public Double percentage { get; set; }
        [DataMember]
        public QiTechPropostaExercitoFinancialCollateralsData collateral_data { get; set; }
        [DataMember]
        public String collateral_type { get; set; }

    }
    [DataContractAttribute]
    public class QiTechPropostaExercitoFinancialCollateralsData
    {
        [DataMember]
        public String reservation_type { get; set; }//value de mock "INICIAL",
        [DataMember]
        public String reservation_method { get; set; } //value de mock "ELETRONICO"
        [DataMember]
        public String registration_code { get; set; }
    }
    /// <summary>
    /// Codes such as bank_code and branch_number are strings, so any leading zeros survive
    /// serialization.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaBankAccount
    {
        [DataMember]
        public String name { get; set; }
        [DataMember]
        public String bank_code { get; set; }
        [DataMember]
        public String account_type { get; set; }
        [DataMember]
        public String account_digit { get; set; }
        [DataMember]
        public String branch_number { get; set; }
        [DataMember]
        public String account_number { get; set; }
        [DataMember]
        public String document_number { get; set; }
        [DataMember]
        public String transfer_method { get; set; }

    }
    /// <summary>
    /// Uses account_branch and financial_institution_code_number where the other account classes
    /// use branch_number and bank_code, so values cannot be copied across by property name.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaAdditionalDataIssuerAccount
    {
        [DataMember]
        public String account_digit { get; set; }
        [DataMember]
        public String account_branch { get; set; }
        [DataMember]
        public String account_number { get; set; }
        [DataMember]
        public String financial_institution_code_number { get; set; }
    }
    /// <summary>
    /// Wrapping code in a class makes it serialize as a nested object with a code key, not as a
    /// bare string.
    /// </summary>
    [DataContractAttribute]
    public class QiTechPropostaModality
    {
        [DataMember]
        public String code { get; set; }//Código da combinação de credor + convênio para utilizar um acordo específico
    }
        
}
