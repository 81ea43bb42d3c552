/*
 * Holds IOF rate sets, each valid from DataInicial to DataFinal, with separate flat, per-day and
 * per-year rates for Fisica and Juridica, plus a reduced rate paired with a value limit and audit
 * fields, and a list type for carrying several sets.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    [Serializable]
    public class AliquotaIOF
    {
        public int ID { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public double FisicaTxFlat { get; set; }
        public double FisicaTxDia { get; set; }
        public double FisicaTxAno { get; set; }
        public double JuridicaTxFlat { get; set; }
        public double JuridicaTxDia { get; set; }
        public double JuridicaTxAno { get; set; }
        public double TxReduzida { get; set; }
        public double ValorLimiteReduzida { get; set; }
        public DateTime DataDeCadastro { get; set; }
        public DateTime DataDeAlteracao { get; set; }
        public string UsuarioCadastro { get; set; }
        public string UsuarioAlteracao { get; set; }
    }

    [Serializable]
    public class AliquotasIOF : List<AliquotaIOF>
    {
        public AliquotasIOF() : base() { }

        /// <summary>
        /// Copies the items of pList into the new list, so adding to or removing from pList later
        /// does not change this one.
        /// </summary>
        public AliquotasIOF(List<AliquotaIOF> pList) : base(pList) { }
    }

}
