using System;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe de entidade que representa uma parcela que será utilizada pelo backoffice
    /// para as prestações de contas de refinanciamento.
    /// </summary>
    [Serializable()]
    public class ParcelaRefin
    {
        /// <summary>
        /// Plain property bag; rounding or consistency between ValorParcela, SaldoParcela and
        /// ValorConfirmado is left to callers.
        /// </summary>
        public string NumeroOperacao { get; set; }
        public string NumeroOperacaoRenegociada { get; set; }
        public int NumeroParcela { get; set; }
        public double ValorParcela { get; set; }
        public double SaldoParcela { get; set; }
        public double ValorConfirmado { get; set; }
        public DateTime DataDeVencimento { get; set; }
        public string NumeroTitulo { get; set; }
    }
}
