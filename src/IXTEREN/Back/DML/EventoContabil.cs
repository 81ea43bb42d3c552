/*
 * Plain data types: a mutable record of an operation, its installment, an amount and a date, plus
 * two enums.
 */
using System;

namespace IXTEREN.Back.DML
{
    public class EventoContabil
    {
        public int CodigoModalidade { get; set; }
        public string NumeroOperacao { get; set; }
        public int NumeroParcela { get; set; }
        public int DiasAtraso { get; set; }
        public decimal Valor { get; set; }
        public DateTime Data { get; set; }
    }

    public enum TipoContaLancamento
    {
        /// <summary>
        /// This first member has value zero, so an unset field of this enum reads as NaoDefinido.
        /// </summary>
        NaoDefinido,
        Disponibilidades,
        SaldoOperacao,
    }

    public enum TipoEventoContabil
    {
        NaoDefinido,
        EntradaOperacao,
        BaixaParcelaNormal,
    }
}
