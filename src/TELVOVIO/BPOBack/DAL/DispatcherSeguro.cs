/*
 * Runs the insurance stored procedures. One query returns the operation numbers of active
 * insurance as strings. Two commands take an operation and either extend its insurance or cancel
 * it, with the cancel also sending a reversal date, user, slip number and today's date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Dados;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherSeguro : DispatcherBaseJD
    {
        #region Constantes/Campos

        private const string PROC_CONSULTA_SEGUROS_ATIVOS = "JD_SP_SEGUROS_CONSULTA_ATIVOS_V2";
        private const string PROC_PRORROGAR_SEGUROS = "JD_SP_SEGUROS_PRORROGAR_OPERACAO_V2";
        private const string PROC_ESTOPER_CANCELAR_SEGURO = "JD_SP_SEGUROS_CANCELAR_OPERACAO_V3";

        #endregion Constantes/Campos

        #region Métodos
        #endregion

        /// <summary>
        /// Collects the OPNROPER column from every row of the first table. No rows yields an empty
        /// list.
        /// </summary>
        public List<string> ConsultarSegurosAtivos()
        {
            // The procedure takes no inputs, so an empty array is passed.
            object[] lParametros = new object[] { };
            DataSet lDataSetRetorno = AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_SEGUROS_ATIVOS, ref lParametros);
            List<string> lLista = new List<string>();

            if (lDataSetRetorno.Tables.Count > 0 &&
                lDataSetRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow lDR in lDataSetRetorno.Tables[0].Rows)
                {
                    lLista.Add(Convert.ToString(lDR["OPNROPER"]));
                }
            }

            return lLista;
        }
        /// <summary>
        /// Sends only the operation number and returns nothing.
        /// </summary>
        public void ProrrogarSeguro(string pOperacao)
        {
            object[] lParametros = new object[] { pOperacao };
            AcessoTabelasJD.ExecutarRequisicao(PROC_PRORROGAR_SEGUROS, ref lParametros);
        }

        public void CancelarSeguro(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
            // Today's date, with the time set to midnight, is appended last, after the caller's
            // reversal date.
            object[] lParametros = new object[] { pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto, DateTime.Now.Date };
            AcessoTabelasJD.ExecutarRequisicao(PROC_ESTOPER_CANCELAR_SEGURO, ref lParametros);
        }
    }
}
