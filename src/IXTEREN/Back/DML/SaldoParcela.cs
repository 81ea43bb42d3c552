using System;
using IXTEREN.Util;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Serializable balance snapshot; DescontoCurva depends on TipoCalculoSaldoDevedor being set
    /// before it is read.
    /// </summary>
    [Serializable()]
    public class SaldoParcela
    {
        //Atributos:		
        private string _numeroOperacao;
        private int _numeroParcela;
        private int _controle;
        private DateTime _dtVencimento;
        private double _saldoPR;
        private double _saldoJR;
        private double _saldoRAP;
        private double _saldoMR;
        private double _saldoMLT;
        private double _saldoIOC;
        private double _saldoDSP;
        private double _saldoTAR;
        /// <summary>
        /// Nullable, unlike the other balances, so a missing value is kept apart from zero.
        /// </summary>
        private double? _saldo3516;
        private double _saldoCurva;
        private double _taxaDesagio;
        private int _diasAtraso;
        private string _numeroTitulo;
        private Modalidade.TipoCalcSaldoDev _tipoCalculoSaldo;

        /// <summary>
        /// Número da operação
        /// </summary>
        public string NumeroOperacao { get => _numeroOperacao; set => _numeroOperacao = value; }

        /// <summary>
        /// Número da parcela
        /// </summary>
        public int NumeroParcela { get => _numeroParcela; set => _numeroParcela = value; }

        /// <summary>
        /// Controle da parcela
        /// </summary>
        public int Controle { get => _controle; set => _controle = value; }

        /// <summary>
        /// Data de vencimento da parcela
        /// </summary>
        public DateTime DataDeVencimento { get => _dtVencimento; set => _dtVencimento = value; }

        /// <summary>
        /// Saldo Devedor do Principal da Parcela
        /// </summary>
        public double SaldoPR { get => _saldoPR; set => _saldoPR = value; }

        /// <summary>
        /// Saldo Devedor do Juros da Parcela
        /// </summary>
        public double SaldoJR { get => _saldoJR; set => _saldoJR = value; }

        /// <summary>
        /// Saldo Devedor do RAP da Parcela
        /// </summary>
        public double SaldoRAP { get => _saldoRAP; set => _saldoRAP = value; }

        /// <summary>
        /// Valor Total da Parcela (PR + JR + RAP)
        /// </summary>
        public double ValorParcela
        {
            get
            {
                // Unlike Parcela.ValorParcela, this sums the outstanding PR, JR and RAP balances,
                // not the original values.
                return Math.Round(this.SaldoPR + this.SaldoJR + this.SaldoRAP, 2);
            }
        }

        /// <summary>
        /// Saldo Devedor da Mora da Parcela
        /// </summary>
        public double SaldoMR { get => _saldoMR; set => _saldoMR = value; }

        /// <summary>
        /// Saldo Devedor da Multa da Parcela
        /// </summary>
        public double SaldoMLT { get => _saldoMLT; set => _saldoMLT = value; }

        /// <summary>
        /// Saldo Devedor do IOC
        /// </summary>
        public double SaldoIOC { get => _saldoIOC; set => _saldoIOC = value; }

        /// <summary>
        /// Saldo Devedor do DSP (Desconto)
        /// </summary>
        public double SaldoDSP { get => _saldoDSP; set => _saldoDSP = value; }

        /// <summary>
        /// Saldo Devedor da Tarifa
        /// </summary>
        public double SaldoTAR { get => _saldoTAR; set => _saldoTAR = value; }

        /// <summary>
        /// Saldo Devedor da Tarifa Administrativa do 3516
        /// </summary>
        public double? Saldo3516 { get => _saldo3516; set => _saldo3516 = value; }

        /// <summary>
        /// Saldo Devedor da Curva (Liquido de todos os campos de imposto e de desconto)
        /// </summary>
        public double SaldoCurva { get => _saldoCurva; set => _saldoCurva = value; }

        /// <summary>
        /// Desconto da Curva da Parcela
        /// </summary>
        public double DescontoCurva
        {
            get
            {
                // Se calcula de maneira "normal" (Pela rotina do 3500)
                if (this.TipoCalculoSaldoDevedor == Modalidade.TipoCalcSaldoDev.PadraoLanlaLor)
                {
                    // In the PADRAO mode the discount is the RAP balance, and SaldoCurva is
                    // ignored.
                    return this.SaldoRAP;
                }

                // Se calcula Pela Curva (Pela rotina do 4000)
                double desconto = Math.Round(this.ValorParcela - this.SaldoCurva, 2);
                // Se o Desconto foi maior que zero, retorna o desconto
                if (desconto > 0)
                    return desconto;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Taxa de desagio que será exibida para o Cliente
        /// </summary>
        public double TaxaDesagio { get => _taxaDesagio; set => _taxaDesagio = value; }

        /// <summary>
        /// Dias de atraso da parcela
        /// </summary>
        public int DiasAtraso { get => _diasAtraso; set => _diasAtraso = value; }

        /// <summary>
        /// Número do título da parcela
        /// </summary>
        public string NumeroTitulo { get => _numeroTitulo; set => _numeroTitulo = value; }

        /// <summary>
        /// Tipo de Cálculo que será utilizado para os saldos devedores
        /// </summary>
        public Modalidade.TipoCalcSaldoDev TipoCalculoSaldoDevedor { get => _tipoCalculoSaldo; set => _tipoCalculoSaldo = value; }
    }
}
