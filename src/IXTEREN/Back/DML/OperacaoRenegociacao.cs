/*
 * Serializable record of one renegotiated operation: identifiers, reference and due dates, payment
 * line, status and renegotiated amount, with its installments held in a nested
 * ParcelasRenegociacao list.
 */
using System;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class OperacaoRenegociacao
    {
        public int ID { get; set; }

        public int NumeroProposta { get; set; }

        public string NumeroOperacao { get; set; }

        public string ProposalKey { get; set; }

        public DateTime DataReferencia { get; set; }

        public DateTime DataVencimento { get; set; }

        public string LinhaDigitavel { get; set; }

        /// <summary>
        /// URL do QRCode que será capturado para pagamento do boleto renegociado
        /// </summary>
        public string QRCodeURL { get; set; }


        public TiposBack.StatusReneg Status { get; set; }

        public double ValorRenegociacao { get; set; }

        /// <summary>
        /// Reference to the installments list; it stays null until something assigns it.
        /// </summary>
        public ParcelasRenegociacao ParcelasRenegociadas { get; set; }
    }
}
