/*
 * Serializable pair of a payment type string and an integer financial-history code; the backing
 * fields are protected, so derived classes can use them directly.
 */
using System;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class ParametrosHistFinQI
    {
        //Atributo:
        protected string _tipoPagamento;
        protected int _histFin;

        //Construtor:
        public ParametrosHistFinQI() { }

        //Metodos:
        public string TipoPagamento { get => _tipoPagamento; set => _tipoPagamento = value; }

        public int HistoricoFinanceiro { get => _histFin; set => _histFin = value; }
    }
}
