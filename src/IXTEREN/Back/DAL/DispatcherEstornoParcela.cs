using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Reverses a single installment and turns the procedure's error row into an exception.
    /// </summary>
    internal class DispatcherEstornoParcela : DispatcherBaseJD
    {
        const string PROC_ESTORNO_ESTORNARPARCELA = "JD_SP_ESTORNO_ESTORNARPARCELA_V13";

        /// <summary>
        /// Procedure que realiza o estorno da Parcela.
        /// </summary>
        /// <param name="pNumeroContrato">Número do Contrato</param>
        /// <param name="pNumeroParcela">Número da Parcela</param>
        /// <param name="pHistoricoFinanceiro">Código do Histórico Financeiro</param>
        /// <param name="pDataEstorno">Data de Estorno</param>
        /// <param name="pDataEfetivacao">Data de Efetivação</param>
        /// <param name="pCodigoUsuario">Código do Usuário</param>
        /// <param name="pFechamentoContabil">Indicador do fechamento Contâbil</param>
        /// <exception cref="Exception"></exception>
        public void EstornarParcela(string pNumeroContrato, int pNumeroParcela, int pHistoricoFinanceiro, DateTime pDataEstorno, DateTime pDataEfetivacao, int pCodigoUsuario, bool pFechamentoContabil)
        {
            // The fixed 0 and 30 are passed positionally, so their place in this array must match
            // the procedure's parameter order.
            var parameters = new object[] { pNumeroContrato, pNumeroParcela, pHistoricoFinanceiro, pDataEstorno, pDataEfetivacao, pCodigoUsuario, 0, DateTime.Now.Date, pFechamentoContabil ? "S" : "N", 30};
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_ESTORNO_ESTORNARPARCELA, ref parameters);

            // A missing result row is itself treated as a failure, since success is only confirmed
            // by a row with PECODERRO of zero or less.
            if (oDados != null && oDados.Tables.Count > 0 && oDados.Tables[0].Rows.Count > 0)
            {
                int codigoDeErro = Convert.ToInt32(oDados.Tables[0].Rows[0]["PECODERRO"]);
                string descricao = Convert.ToString(oDados.Tables[0].Rows[0]["PEDESCRERRO"]);

                // Any positive code aborts with the procedure's description appended to the
                // installment number.
                if (codigoDeErro > 0)
                    throw new Exception($"Erro no Estorno da parcela {Convert.ToString(pNumeroParcela)}. {descricao}");
            }
            else
                throw new Exception($"Erro no Estorno da parcela {Convert.ToString(pNumeroParcela)}.");
        }
    }
}
