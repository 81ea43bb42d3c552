/*
 * Records a financial statement entry for a contract installment by handing the caller's nine
 * values, unconverted, to a stored procedure; nothing is read back.
 */
using System;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherExtratoFinanceiro : DispatcherBaseJD
    {
        const string PROC_EXTRATO_FINANCEIRO_INCLUIR = "JD_SP_EXTRATO_FINANCEIRO_INCLUIR";

        public void IncluirExtratoFinanceiro(string pNumeroContrato, int pNumeroParcela, int pNumeroControle, int pHistoricoFinanceiro, DateTime pDataMovimentacao, double pValorMovimentacao, DateTime pDataLancamento, int pCodigoUsuario, int pNumeroBoleto)
        {
            // The array holds no names, so its order alone ties each value to a procedure
            // argument.
            var parameters = new object[] { pNumeroContrato, pNumeroParcela, pNumeroControle, pHistoricoFinanceiro, pDataMovimentacao, pValorMovimentacao, pDataLancamento, pCodigoUsuario, pNumeroBoleto };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_EXTRATO_FINANCEIRO_INCLUIR, ref parameters);
        }
    }
}
