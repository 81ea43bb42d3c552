/*
 * Wraps three insurance procedures: one lists operation numbers with active insurance, one extends
 * the insurance of a single operation, and one cancels it for a contract. The listing sends no
 * values and collects OPNROPER from every row of the first table, giving an empty list when none
 * come back.
 */
using IXTEREN.Back.DML;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherSeguro : DispatcherBaseJD
    {
        #region Declaracao

        private const string PROC_CONSULTA_SEGUROS_ATIVOS = "JD_SP_SEGUROS_CONSULTA_ATIVOS_V2";
        private const string PROC_PRORROGAR_SEGUROS = "JD_SP_SEGUROS_PRORROGAR_OPERACAO_V2";
        private const string PROC_ESTOPER_CANCELAR_SEGURO = "JD_SP_SEGUROS_CANCELAR_OPERACAO_V3";
        #endregion

        public List<string> ConsultarSegurosAtivos()
        {
            object[] inputValues = { };
            var ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTA_SEGUROS_ATIVOS, ref inputValues);
            List<string> lLista = new List<string>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lLista.Add(System.Convert.ToString(dr["OPNROPER"]));
                }
            }

            return lLista;
        }

        public void ProrrogarSeguro(string pOperacao)
        {
            object[] valores = { pOperacao };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_PRORROGAR_SEGUROS, ref valores);
        }
        public void CancelarSeguro(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
            // Today's local date at 00:00 is appended after the caller's values, so the
            // cancellation carries both pDataEstorno and the run date.
            object[] valores = { pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto, System.DateTime.Now.Date };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ESTOPER_CANCELAR_SEGURO, ref valores);
        }
    }
}
