/*
 * Updates the status of a credit-to-return entry and lists such entries, each through one stored
 * procedure; the status enum is converted with ToDefaultValue before it is sent.
 */
using System;
using System.Data;
using IXTEREN.Util.Dados;
using IXTEREN.Util.Tipos;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCreditosDevolver : DispatcherBaseJD
    {
        private const string PROC_ALTERAR_STATUS_CREDITOSDEVOLVER = "JD_SP_CREDITOSDEVOLVER_ALTERAR_STATUS";
        private const string PROC_CONSULTAR_CREDITOSDEVOLVER_LISTA = "JD_SP_CREDITOSDEVOLVER_CONSULTAR_LISTA";

        public DispatcherCreditosDevolver() : base() { }

        #region Métodos Internos
        public void AlterarStatusCreditoDevolver(string pNrOper, int pNrParc, int pCntrl, DateTime pDataDevolucao, int pCodigoUsuario, TiposBack.StatusCreditosDevolver pStatus)
        {
            // The entry is identified by operation number, installment number and control number;
            // the return date and the user code are sent along with the new status.
            object[] parametros = new Object[] { pNrOper, pNrParc, pCntrl, pDataDevolucao, pCodigoUsuario, ((Enum)pStatus).ToDefaultValue() };
            AcessoTabelasJD.ExecutarRequisicao(PROC_ALTERAR_STATUS_CREDITOSDEVOLVER, ref parametros);
        }

        public DataSet ConsultarCreditosDevolverLista(string pNumeroOperacao, string pCPF, DateTime pDtMovIni, DateTime pDtMovFim, TiposBack.StatusCreditosDevolver pStatus)
        {
            object[] parametros = new object[] { pNumeroOperacao, pCPF, pDtMovIni, pDtMovFim, ((Enum)pStatus).ToDefaultValue()};
            // The DataSet is returned without mapping, so callers read the procedure's columns
            // directly.
            return AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_CREDITOSDEVOLVER_LISTA, ref parametros);
        }
        #endregion
    }
}
