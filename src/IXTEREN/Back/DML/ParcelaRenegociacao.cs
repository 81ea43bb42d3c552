/*
 * One installment within a renegotiation: the operation, the installment number and the amount
 * renegotiated for it.
 */
using System;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class ParcelaRenegociacao
    {
        public int ID { get; set; }

        public string NumeroOperacao { get; set; }

        public int NumeroParcela { get; set; }

        public double ValorRenegociacao { get; set; }
    }
}
