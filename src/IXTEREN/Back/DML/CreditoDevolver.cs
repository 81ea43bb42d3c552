/*
 * Carries one credit to return. It is identified by operation number, installment and control, and
 * holds the amount, original movement date, status, and the return date and user. It has no XML
 * mapping attributes.
 */
namespace IXTEREN.Back.DML
{
    using System;

    [Serializable()]
    public class CreditoDevolver
    {
        #region Propriedades

        public string NumeroOperacao { get; set; }

        public Int32 NumeroParcela { get; set; }
        
        public Int32 Controle { get; set; }

        public Double ValorMovimento { get; set; }

        public DateTime DataMovimentoOriginal { get; set; }

        public TiposBack.StatusCreditosDevolver Status { get; set; }

        public DateTime DataDevolucao { get; set; }

        public Int32 CodigoUsuarioDevolucao { get; set; }

        #endregion
    }
}
