using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IXTEREN.Back.DML
{
    [DataContractAttribute]
    public class QiTechRequestCriacaoRenegociacao
    {
        [DataMember]
        public String contract_number { get; set; }
        [DataMember]
        public String amortization_type { get; set; }
        [DataMember]
        public String reference_date { get; set; } //Data de referência para criação
        [DataMember]
        public String proposal_due_date { get; set; } 
        [DataMember]
        public List<QiTechRenegInstallmentKeys> installments { get; set; }
        /// <summary>
        /// Nullable, so leaving it unset lets the serializer omit the discount instead of sending
        /// 0.
        /// </summary>
        [DataMember]
        public Double? discount_amount { get; set; } /* Valor que será concedido de desconto para as parcelas afetadas da negociação. 
                                                    * Valor deve ser maior ou igual a 0 e menor que o total_amount da soma das parcelas afetadas.*/
        [DataMember]
        public String payment_type { get; set; }
        
    }
}
