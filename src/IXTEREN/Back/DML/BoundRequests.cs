/*
 * Data contracts describe payloads exchanged with an external credit platform: proposal and
 * contract notices, consignment and transfer debt queries, and devolution re-presentation
 * requests. Every member carries [DataMember] with no Name, so each property is written and read
 * under its own identifier. Most members therefore go out in snake_case, while DevolutionKey keeps
 * its PascalCase spelling. The consignment and transfer query responses share one envelope
 * (operation_key, status, webhook_type) and differ only in the class held in data. Nested classes
 * such as collaterals, fees and installments hang off those data classes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{ 
	#region Envio

	#region Tipos Base

	/// <summary>
	/// Borrower identity in a proposal response; document_number and name are plain strings, and no
	/// format or digit check is applied to them.
	/// </summary>
	[DataContract]
	public class QiTechResponsePropostaBorrower
	{
		[DataMember]
		public string document_number { get; set; }

		[DataMember]
		public string name { get; set; }

		[DataMember]
		public string related_party_key { get; set; }
	}

	/// <summary>
	/// Contract notice. The urls list has no initializer, so it stays null when the payload omits
	/// it, and code that iterates it needs a null check.
	/// </summary>
	[DataContract]
	public class QiTechResponsePropostaContract
	{
		[DataMember]
		public string external_contract_key { get; set; }

		[DataMember]
		public string number { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		[DataMember]
		public List<string> urls { get; set; }
	}
	#endregion

	#region Consultas
	/// <summary>
	/// Consignment debt query envelope: operation_key identifies the operation, status and
	/// webhook_type describe the event, and data holds the figures.
	/// </summary>
	[DataContract]
	public class QiTechResponseConsultaDividaConsig
	{
		[DataMember]
		public string operation_key { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaConsigData data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaTransfer
	{
		[DataMember]
		public string operation_key { get; set; }

		[DataMember]
		public string status { get; set; }

		[DataMember]
		public string webhook_type { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaTransferData data { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaConsigData
	{
		/// <summary>
		/// Monetary fields are nullable so a missing value reads as null rather than as a real
		/// zero. By contrast, issue_amount, issue_date and number_of_installments are not nullable:
		/// if absent they fall back to 0, DateTime.MinValue and 0.
		/// </summary>
		[DataMember]
		public double? additional_iof { get; set; }

		[DataMember]
		public double? annual_cet { get; set; }

		[DataMember]
		public double? assignment_amount { get; set; }

		[DataMember]
		public double? cet { get; set; }

		[DataMember]
		public double? contract_fee_amount { get; set; }

		[DataMember]
		public string contract_number { get; set; }

		[DataMember]
		public double? disbursed_issue_amount { get; set; }

		[DataMember]
		public double? final_disbursement_amount { get; set; }

		[DataMember]
		public DateTime? disbursement_date { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaExternalFees> external_contract_fees { get; set; }

		[DataMember]
		public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }

		[DataMember]
		public string ipoc_code { get; set; }

		[DataMember]
		public double issue_amount { get; set; }

		[DataMember]
		public DateTime issue_date { get; set; }

		[DataMember]
		public int number_of_installments { get; set; }

		[DataMember]
		public double? total_iof { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaDataCollaterals> collaterals { get; set; }

		[DataMember]
		public List<QiTechResponseSimulacaoInstallments> installments { get; set; }

		/// <summary>
		/// Each entry pairs a refinanced contract number with its due_balance. Only this
		/// consignment shape carries the list, while the transfer shape has extra_fields in its
		/// place.
		/// </summary>
		[DataMember]
		public List<QiTechResponseConsultaDividaRefinancedOperations> refinanced_credit_operations { get; set; }

	}

	/// <summary>
	/// Same figures as the consignment data, including the same non-nullable issue_amount,
	/// issue_date and number_of_installments, but without refinanced operations.
	/// </summary>
	[DataContract]
	public class QiTechResponseConsultaDividaTransferData
	{
		[DataMember]
		public double? additional_iof { get; set; }

		[DataMember]
		public double? annual_cet { get; set; }

		[DataMember]
		public double? assignment_amount { get; set; }

		[DataMember]
		public double? cet { get; set; }

		[DataMember]
		public double? contract_fee_amount { get; set; }

		[DataMember]
		public string contract_number { get; set; }

		[DataMember]
		public double? disbursed_issue_amount { get; set; }

		[DataMember]
		public double? final_disbursement_amount { get; set; }

		[DataMember]
		public DateTime? disbursement_date { get; set; }

		[DataMember]
		public QiTechResponseSimulacaoInterestRate prefixed_interest_rate { get; set; }

		[DataMember]
		public string ipoc_code { get; set; }

		[DataMember]
		public double issue_amount { get; set; }

		[DataMember]
		public DateTime issue_date { get; set; }

		[DataMember]
		public int number_of_installments { get; set; }

		[DataMember]
		public double? total_iof { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaExternalFees> external_contract_fees { get; set; }

		[DataMember]
		public List<QiTechResponseConsultaDividaDataCollaterals> collaterals { get; set; }

		[DataMember]
		public List<QiTechResponseSimulacaoInstallments> installments { get; set; }

		[DataMember]
		public QiTechResponseConsultaDividaTransferExtraFields extra_fields { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaRefinancedOperations
	{
		/// <summary>
		/// Not nullable, so a missing balance deserializes as 0 rather than null.
		/// </summary>
		[DataMember]
		public double due_balance { get; set; }
		
		[DataMember]
		public string refinanced_contract_number { get; set; }
	}

	[DataContract]
	public class QiTechResponseConsultaDividaDataCollaterals
	{
		[DataMember]
		public bool collateral_constituted { get; set; }

		[DataMember]
		public string collateral_key { get; set; }

		[DataMember]
		public string collateral_type { get; set; }

		/// <summary>
		/// The created_at and updated_at timestamps stay raw strings. Callers must parse them
		/// before comparing or sorting, because string order need not match time order.
		/// </summary>
		[DataMember]
		public string created_at { get; set; }

		[DataMember]
		public string external_key { get; set; }

		[DataMember]
		public string updated_at { get; set; }
		
	}

	#endregion

	#region Retorno

	#region Devolução

	/// <summary>
	/// Bank-transfer variant of the devolution request. The account travels with the issuer's name
	/// and document number.
	/// </summary>
	[DataContract]
	public class QiTechReapresentarDevolucaoPagamento
	{
		[DataMember]
		
		public string DevolutionKey { get; set; }
		[DataMember]
		
		public string issuer_name { get; set; }
		[DataMember]
		
		public string document_number { get; set; }		
		[DataMember]
		public QiTechReapresentarDevolucaoPagamentoAccount bank_account { get; set; }
	}

	/// <summary>
	/// Every account field is a string, so leading zeros in branch, account and bank codes survive
	/// serialization.
	/// </summary>
	[DataContract]
	public class QiTechReapresentarDevolucaoPagamentoAccount
	{
		[DataMember]
		public string account_branch { get; set; }

		[DataMember]
		public string account_digit { get; set; }

		[DataMember]
		public string account_number { get; set; }

		[DataMember]
		public string bank_code { get; set; }

		[DataMember]
		public string ispb { get; set; }

		[DataMember]
		public string account_type { get; set; }
	}

	[DataContract]
	public class QiTechReapresentarDevolucaoPagamentoPix
	{
		[DataMember]
		
		public string DevolutionKey { get; set; }

		/// <summary>
		/// The initializer sets true, so a request built in code asks for the document-number pix
		/// key unless the caller clears the flag.
		/// </summary>
		[DataMember]
		public bool use_only_document_number_pix_key { get; set; } = true;
	}


	#endregion

	#endregion

	#endregion
}
