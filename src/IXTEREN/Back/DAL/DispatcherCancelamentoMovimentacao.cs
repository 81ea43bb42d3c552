/*
 * Cancels a movement on an instalment through one stored procedure and reports failure as an
 * exception built from the error code and error text in the first returned row.
 */
using System;
using System.Data;
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Cancelamento de Movimentação.
    /// </summary> 
    class DispatcherCancelamentoMovimentacao : DispatcherBaseJD
    {
        #region Stored Procedures

        private const string PROC_EXMOV_CANCELARMOVIMENTACAO = "JD_SP_EXMOV_CancelarMovimentacao_V7";

        #endregion

        /// <summary>
        /// Executa o cancelamento de uma movimentação. 
        /// </summary>
        /// <param name="pNumeroContrato"></param>
        /// <param name="pNumeroParcela"></param>
        /// <param name="pControle"></param>
        /// <param name="pNumeroBoleto"></param>
        /// <param name="pMotivo"></param>
        /// <param name="pCodigoUsuario"></param>
        /// <param name="pFechamentoContabil"></param>
        public void CancelarMovimentacao(string pNumeroContrato, int pNumeroParcela, int pControle,
                                            int pNumeroBoleto, string pMotivo, int pCodigoUsuario,
                                            bool pFechamentoContabil)
        {
            // After the caller's values come today's date with the time cut off and the closing
            // flag sent as "S" or "N".
            object[] parametros = new object[]
            {
                pNumeroContrato,
                pNumeroParcela,
                pControle,
                pNumeroBoleto,
                pMotivo,
                pCodigoUsuario,
                DateTime.Now.Date,
                pFechamentoContabil?"S":"N"
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_EXMOV_CANCELARMOVIMENTACAO, ref parametros);

            // A missing or empty result is itself treated as a failure and throws without a
            // description. A row with TMCODERRO above 0 throws with the TMDESCERRO text appended,
            // while 0 or below returns normally.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int codigoErro = Convert.ToInt32(ds.Tables[0].Rows[0]["TMCODERRO"]);
                string descricaoErro = Convert.ToString(ds.Tables[0].Rows[0]["TMDESCERRO"]);

                if (codigoErro > 0)
                    throw new Exception(string.Format("Erro no Cancelamento de Movimentação da parcela {0}. {1}", Convert.ToString(pNumeroParcela), descricaoErro));
            }
            else
            {
                throw new Exception(string.Format("Erro no Cancelamento de Movimentação da parcela {0}.", Convert.ToString(pNumeroParcela)));
            }
        }
    }
}
