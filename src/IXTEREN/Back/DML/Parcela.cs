using System;
using IXTEREN.Util;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Serializable entity; every field type added must also be serializable.
    /// </summary>
    [Serializable()]
    public class Parcela
    {
        //Atributos:
        private int _numeroLinha;
        private string _numeroOperacao;
        private int _numeroParcela;
        private int _controle;
        private double _valorPR;
        private double _valorJR;
        private double _valorIOC;
        private DateTime _dtVencimento;
        private DateTime _dtValidadeInicio;
        private DateTime _dtMovimento;
        private TiposBack.TipoMovimentoParcela _tipoMovimento;
        private TiposBack.TipoMovimentoBaixa _tipoBaixa;
        private double _valorMovimento;
        private double _valorTotalPago;
        private DateTime _dtLiquidacao;
        private string _dtPagamento;
        private DateTime _data1JR;
        private DateTime _data2JR;

        private double _saldoPR;
        private double _saldoJR;
        private double _saldoRAP;
        private double _saldoMR;
        private double _saldoMLT;
        private double _saldoIOC;

        private double _valorDesconto;
        private int _usuario;
        private string _loginUsuario;
        private string _numeroTitulo;
        private HistoricoFinanceiro _historicoFinanceiroBaixa;
        private HistoricoFinanceiro _historicoFinanceiroEstorno;

        /// <summary>
        /// Número de linha
        /// </summary>
        public int NumeroLinha { get => _numeroLinha; set => _numeroLinha = value; }

        /// <summary>
        /// Número da operação
        /// </summary>
        public string NumeroOperacao { get => _numeroOperacao; set => _numeroOperacao = value; }

        /// <summary>
        /// Número da Parcela
        /// </summary>
        public int NumeroParcela { get => _numeroParcela; set => _numeroParcela = value; }

        /// <summary>
        /// Controle interno da Parcela
        /// </summary>
        public int Controle { get => _controle; set => _controle = value; }

        /// <summary>
        /// Valor do Principal da parcela
        /// </summary>
        public double ValorPR { get => _valorPR; set => _valorPR = value; }

        /// <summary>
        /// Valor do Juros da parcela
        /// </summary>
        public double ValorJR { get => _valorJR; set => _valorJR = value; }

        /// <summary>
        /// Valor do IOC
        /// </summary>
        public double ValorIOC { get => _valorIOC; set => _valorIOC = value; }

        /// <summary>
        /// Valor total da parcela (PR + JR)
        /// </summary>
        public double ValorParcela
        {
            get
            {
                // Rounded to two decimals so the sum of doubles compares as currency; for example
                // 100.004 + 50.003 gives 150.01.
                return Math.Round(this.ValorPR + this.ValorJR, 2);
            }
        }

        /// <summary>
        /// Data de Vencimento da parcela
        /// </summary>
        public DateTime DataDeVencimento { get => _dtVencimento; set => _dtVencimento = value; }

        /// <summary>
        /// Data de validade inicio
        /// </summary>
        public DateTime DataDeValidadeInicio { get => _dtValidadeInicio; set => _dtValidadeInicio = value; }

        /// <summary>
        /// Data do movimento
        /// </summary>
        public DateTime DataDeMovimento { get => _dtMovimento; set => _dtMovimento = value; }

        /// <summary>
        /// Diferença entre a data de liquidação (ou agora, se não tiver liquidação) e a data de vencimento (para os atrasados)
        /// </summary>
        public int DiasAtraso
        {
            get
            {
                DateTime dataReferencia;

                // Constantes.DataIndeterminada marks an unsettled installment, so settled ones
                // count delay up to settlement, open ones up to now.
                if (this.DataLiquidacao != Constantes.DataIndeterminada)
                    dataReferencia = DataLiquidacao;
                else
                    dataReferencia = DateTime.Now;

                int dias;
                // A due date after the reference yields zero rather than a negative count.
                if (this.DataDeVencimento <= dataReferencia)
                {
                    TimeSpan diferenca = dataReferencia - DataDeVencimento;
                    // TimeSpan.Days truncates, so a gap of 2 days and 23 hours counts as 2; the
                    // time of day on both dates matters.
                    dias = diferenca.Days;
                }
                else
                {
                    dias = 0;
                }

                return dias;
            }
        }

        /// <summary>
        /// Tipo do movimento da parcela
        /// </summary>
        public TiposBack.TipoMovimentoParcela TipoMovimento { get => _tipoMovimento; set => _tipoMovimento = value; }

        /// <summary>
        /// Tipo da baixa da parcela
        /// </summary>
        public TiposBack.TipoMovimentoBaixa TipoBaixa { get => _tipoBaixa; set => _tipoBaixa = value; }

        /// <summary>
        /// Valor do movimento da parcela
        /// </summary>
        public double ValorMovimento { get => _valorMovimento; set => _valorMovimento = value; }

        /// <summary>
        /// Valor total pago da parcela
        /// </summary>
        public double ValorTotalPago { get => _valorTotalPago; set => _valorTotalPago = value; }

        /// <summary>
        /// Data de liquidação da parcela
        /// </summary>
        public DateTime DataLiquidacao { get => _dtLiquidacao; set => _dtLiquidacao = value; }

        /// <summary>
        /// Data de Pagamento da Parcela
        /// </summary>
        public string DataPagamento { get => _dtPagamento; set => _dtPagamento = value; }

        /// <summary>
        /// Data da prorrogação de 1 ano
        /// </summary>
        public DateTime Data1JR { get => _data1JR; set => _data1JR = value; }

        /// <summary>
        /// Data da prorrogação de 2 anos
        /// </summary>
        public DateTime Data2JR { get => _data2JR; set => _data2JR = value; }

        /// <summary>
        /// Saldo Devedor do principal da parcela
        /// </summary>
        public double SaldoPR { get => _saldoPR; set => _saldoPR = value; }

        /// <summary>
        /// Saldo Devedor do juros da parcela
        /// </summary>
        public double SaldoJR { get => _saldoJR; set => _saldoJR = value; }

        /// <summary>
        /// Saldo Devedor do RAP da parcela
        /// </summary>
        public double SaldoRAP { get => _saldoRAP; set => _saldoRAP = value; }

        /// <summary>
        /// Saldo Devedor de Mora da parcela
        /// </summary>
        public double SaldoMR { get => _saldoMR; set => _saldoMR = value; }

        /// <summary>
        /// Saldo Devedor do MLT da parcela
        /// </summary>
        public double SaldoMLT { get => _saldoMLT; set => _saldoMLT = value; }

        /// <summary>
        /// Saldo Devedor do IOC da parcela
        /// </summary>
        public double SaldoIOC { get => _saldoIOC; set => _saldoIOC = value; }

        /// <summary>
        /// Saldo Devedor Remanescente (PR + JR + RAP - Somente se não liquidada)
        /// </summary>
        public double SaldoRemanescente
        {
            get
            {
                // A settled installment reports no remaining balance even if the PR, JR or RAP
                // fields still hold values.
                if (this.DataLiquidacao != Constantes.DataIndeterminada)
                    return 0;
                else
                    return System.Math.Round(this.SaldoPR + this.SaldoJR + this.SaldoRAP, 2);
            }
        }

        /// <summary>
        /// Retorna se a parcela está vencida, liquidada ou em aberto
        /// (Levando em conta a data atual e a data de liquidação)
        /// </summary>
        public string SituacaoAtual
        {
            get
            {
                // Depends on the clock, so two reads may differ; use SituacaoReferencia for a
                // fixed date.
                return this.SituacaoReferencia(DateTime.Now);
            }
        }

        /// <summary>
        /// Verifica qual a situação da parcela de acordo com uma referencia de data
        /// </summary>
        /// <param name="dataReferencia">Data de referencia da comparação</param>
        /// <returns></returns>
        public string SituacaoReferencia(DateTime dataReferencia)
        {
            // Verifica se já foi liquidada
            if (this.DataLiquidacao != Constantes.DataIndeterminada)
                return "Liquidada";
            // Verifica se não venceu
            else
                if (this.DataDeVencimento > dataReferencia)
                return "Em Aberto";
            // Passou da data de vencimento
            else
                return "Vencida";
        }

        /// <summary>
        /// Saldo Total (PR + JR + MR + MLT + IOC)
        /// </summary>
        public double SaldoTotal
        {
            get
            {
                // Unlike SaldoRemanescente, this ignores settlement and leaves out RAP, so it can
                // be nonzero on a settled installment.
                return Math.Round(this.SaldoPR + this.SaldoJR + this.SaldoMR + this.SaldoMLT + this.SaldoIOC, 2);
            }
        }

        /// <summary>
        /// Valor de desconto
        /// </summary>
        public double ValorDesconto { get => _valorDesconto; set => _valorDesconto = value; }

        /// <summary>
        /// Usuário que fez o movimento
        /// </summary>
        public int CodigoUsuario { get => _usuario; set => _usuario = value; }

        /// <summary>
        /// Login do Usuário que fez o movimento
        /// </summary>
        public string LoginUsuario { get => _loginUsuario; set => _loginUsuario = value; }

        /// <summary>
        /// NumeroTitulo
        /// </summary>
        public string NumeroTitulo { get => _numeroTitulo; set => _numeroTitulo = value; }

        /// <summary>
        /// Historico financeiro de baixa
        /// </summary>
        public HistoricoFinanceiro HistoricoFinanceiroBaixa { get => _historicoFinanceiroBaixa; set => _historicoFinanceiroBaixa = value; }

        /// <summary>
        /// Historico finaceiro de estorno
        /// </summary>
        public HistoricoFinanceiro HistoricoFinanceiroEstorno { get => _historicoFinanceiroEstorno; set => _historicoFinanceiroEstorno = value; }

    }
}
