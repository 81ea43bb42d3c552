/*
 * Checks whether a contract operation may be reversed and reverses it, each step through its own
 * stored procedure. The check reports a refusal by throwing, never by returning false.
 */
using System;
using System.Data;
using IXTEREN.Util.Dados;
using IXTEREN.Util.Tipos;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherEstornoOperacao : DispatcherBaseJD
    {
        private const string PROC_ESTOPER_PERMITEESTORNO = "JD_SP_ESTOPER_PermiteEstorno_V3";
        private const string PROC_ESTOPER_ESTORNAROPERACAO = "JD_SP_ESTOPER_ESTORNAROPERACAO_V5";
        private const string PROC_ESTOPER_REABRIRPARCELASREFIN = "JD_SP_ESTOPER_ReabrirParcelasRefin_V3";

        public DispatcherEstornoOperacao() : base() { }

        #region Métodos de Estorno de Operação

        public bool PermiteEstornoOperacao(string pNumeroContrato, DateTime pDataEstorno, bool pFechamentoContabil)
        {
            // The accounting-close flag is sent as "S" or "N" rather than as a boolean.
            object[] parametros = new Object[] { pNumeroContrato, pDataEstorno, (pFechamentoContabil ? "S" : "N") };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_ESTOPER_PERMITEESTORNO, ref parametros);

            // A row with a blank TMCRITICA means the reversal is allowed. A non-blank TMCRITICA is
            // thrown as the exception message, and no row at all throws a fixed message, so true
            // is the only value this method can return.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                String msg = Convert.ToString(ds.Tables[0].Rows[0]["TMCRITICA"]);
                if (!String.IsNullOrWhiteSpace(msg))
                {
                    throw new Exception(msg);
                }
            }
            else
            {
                throw new Exception("Operação não pode ser estornada!");
            }

            return true;
        }

        public void EstornarOperacao(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
            // The last value is today's date with the time cut off, taken from the local clock at
            // call time.
            object[] parametros = new Object[] { pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto, DateTime.Now.Date };
            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTOPER_ESTORNAROPERACAO, ref parametros);
        }
       #endregion
    }
}
