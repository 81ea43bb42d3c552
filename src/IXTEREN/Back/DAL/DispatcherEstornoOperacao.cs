using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Wraps the reversal stored procedures for a whole operation: a check step that raises on any
    /// block, then the reversal itself.
    /// </summary>
    internal class DispatcherEstornoOperacao : DispatcherBaseJD
    {
        const string PROC_ESTOPER_PERMITEESTORNO = "JD_SP_ESTOPER_PermiteEstorno_V3";
        const string PROC_ESTOPER_ESTORNAROPERACAO = "JD_SP_ESTOPER_ESTORNAROPERACAO_V7";

        /// <summary>
        /// Analisa se é possível realizar o estorno da operação.
        /// </summary>
        /// <param name="pNumeroContrato">Número da Operação</param>
        /// <param name="pDataEstorno">Data de Estorno</param>
        /// <param name="pFechamentoContabil">Indicador da Existênia de Fechamento contábil.</param>
        /// <exception cref="IXTEREN.Padrao.Exceptions.NotFoundException"></exception>
        /// <returns></returns>
        public bool PermiteEstornoOperacao(string pNumeroContrato, DateTime pDataEstorno, bool pFechamentoContabil)
        {
            bool bEstornoPermitido = true;

            // The accounting-close flag goes to the procedure as "S" or "N", not as a boolean.
            var parameters = new object[] { pNumeroContrato, pDataEstorno, pFechamentoContabil ? "S" : "N" };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_ESTOPER_PERMITEESTORNO, ref parameters);

            // An empty result is treated as "operation not found or not reversible", not as
            // permission.
            if (oDados != null && oDados.Tables.Count > 0 && oDados.Tables[0].Rows.Count > 0)
            {
                string msgBloqueioEstorno = Convert.ToString(oDados.Tables[0].Rows[0]["TMCRITICA"]);

                // A non-blank TMCRITICA text means the procedure blocked the reversal; it is
                // surfaced as a warning with that text.
                if (!string.IsNullOrWhiteSpace(msgBloqueioEstorno))
                {
                    var exception = new Padrao.Exceptions.MsgWarningException(msgBloqueioEstorno);

                    // This message text is matched literally, so a change in the procedure's
                    // wording silently drops the extra action hint.
                    if (msgBloqueioEstorno.Contains("Não existe histórico financeiro"))
                        exception.AddAcaoNecessaria("Favor parametrizar em Tabelas > Histórico Financeiro");

                    throw exception;
                }
            }
            else
                throw new Padrao.Exceptions.NotFoundException($"Operação {pNumeroContrato} não pode ser estornada!");

            // Only ever returns true; every refusal arrives as an exception instead.
            return bEstornoPermitido;
        }

        /// <summary>
        /// Procedure que realiza o estorno da operação.
        /// </summary>
        /// <param name="pNumeroContrato">Número da Operação</param>
        /// <param name="pDataEstorno">Data de Estorno</param>
        /// <param name="pCodigoUsuario">Códido do Usuário</param>
        /// <param name="pNumeroBoleto">Número do Boleto</param>
        public void EstornarOperacao(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
            // The last argument is today's date without time, sent alongside the chosen reversal
            // date.
            var parameters = new object[] { pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto, DateTime.Now.Date };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ESTOPER_ESTORNAROPERACAO, ref parameters);
        }
    }
}
