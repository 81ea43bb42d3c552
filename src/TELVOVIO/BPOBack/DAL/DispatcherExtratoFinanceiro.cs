using System;
using IXTEREN.Util.Dados;
using IXTEREN.Util.Tipos;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    ///  Classe que realiza todos os acessos a aos Dados para a tabela de Extrato Movimentação Financeiro [JDEXTRATO_FIN]
    /// </summary>
    internal class DispatcherExtratoFinanceiro : DispatcherBaseJD
    {
        /// <summary>
        /// Inserts one financial statement entry per call.
        /// </summary>
        private const string PROC_EXTRATO_FINANCEIRO_INCLUIR = "JD_SP_EXTRATO_FINANCEIRO_INCLUIR";

        /// <summary>
        /// Método para incluir um Extrato Financeira para uma Operação
        /// </summary>
        public void IncluirExtratoFinanceiro(string pNumeroContrato, int pNumeroParcela, int pNumeroControle, int pHistoricoFinanceiro, DateTime pDataMovimentacao, Double pValorMovimentacao, DateTime pDataLancamento, int pCodigoUsuario, int pNumeroBoleto)
        {
            // The nine values go in the same order as the method's parameters; no timestamp is
            // added here, so pDataLancamento is the caller's.
            object[] parametros = new object[] { pNumeroContrato, pNumeroParcela, pNumeroControle, pHistoricoFinanceiro, pDataMovimentacao, pValorMovimentacao, pDataLancamento, pCodigoUsuario, pNumeroBoleto };
            AcessoTabelasJD.ExecutarRequisicao(PROC_EXTRATO_FINANCEIRO_INCLUIR, ref parametros);
        }
    }
}
