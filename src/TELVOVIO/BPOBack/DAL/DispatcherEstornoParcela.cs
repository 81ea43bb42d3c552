/*
 * Reverses one installment of a contract through a stored procedure and turns the procedure's
 * error result into an exception.
 */
using System;
using System.Data;
using IXTEREN.Util.Dados;
using IXTEREN.Util.Tipos;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherEstornoParcela : DispatcherBaseJD
    {
        private const string PROC_ESTORNO_ESTORNARPARCELA = "JD_SP_ESTORNO_ESTORNARPARCELA_V11";

        public DispatcherEstornoParcela() : base() { }

        #region Métodos de Estorno de Parcela
        public void EstornarParcela(string pNumeroContrato, int pNumeroParcela, int pHistoricoFinanceiro, DateTime pDataEstorno, DateTime pDataEfetivacao, int pCodigoUsuario, bool pFechamentoContabil)
        {
            // Besides the caller's values, the array carries the fixed values 0 and 30 in the
            // seventh and tenth positions, today's date, and the accounting-close flag as "S" or
            // "N".
            object[] parametros = new Object[] { pNumeroContrato, 
                                                 pNumeroParcela, 
                                                 pHistoricoFinanceiro, 
                                                 pDataEstorno, 
                                                 pDataEfetivacao, 
                                                 pCodigoUsuario, 
                                                 0,
                                                 DateTime.Now.Date,
                                                 (pFechamentoContabil ? "S" : "N"),
                                                 30 };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTORNO_ESTORNARPARCELA, ref parametros);

            // A PECODERRO above zero throws with the installment number and PEDESCRERRO; for
            // example, code 3 on installment 5 gives "Erro no Estorno da parcela 5. " followed by
            // the description. Zero or a negative code counts as success, and an empty result
            // throws without a description.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int erro = Convert.ToInt32(ds.Tables[0].Rows[0]["PECODERRO"]);
                string erroMsg = Convert.ToString(ds.Tables[0].Rows[0]["PEDESCRERRO"]);
                if (erro > 0)
                {
                    throw new Exception(String.Format("Erro no Estorno da parcela {0}. {1}", Convert.ToString(pNumeroParcela), erroMsg));
                }
            }
            else
            {
                throw new Exception(String.Format("Erro no Estorno da parcela {0}.", Convert.ToString(pNumeroParcela)));
            }
        }
       #endregion
    }
}
