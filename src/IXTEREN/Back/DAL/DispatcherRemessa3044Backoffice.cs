/*
 * Runs PROC_REM3044_CONSULTA_EVENTOS with named DateTime inputs and returns the rows as a data
 * reader rather than a filled DataSet. Since the reader is consumed afterwards, the class also
 * exposes CloseConnection. The caller uses it to close the connection through AcessoTabelasIXTEREN
 * once reading ends.
 */
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherRemessa3044Backoffice : DispatcherBaseJD
    {
        #region Declaração

        private const string PROC_REM3044_CONSULTA_EVENTOS = "JD_SP_REM3044_CONSULTA_EVENTOS_V5";

        #endregion

        public global::System.Data.IDataReader ConsultarEventos(global::System.DateTime pDtSaldo, global::System.DateTime pDtIni)
        {
            // These four arrays are parallel: index 0 is @DTSALDO and index 1 is @DTINI in each,
            // so they must keep the same length and order.
            string[] sName = { "@DTSALDO", "@DTINI"};
            object[] sValues = { pDtSaldo, pDtIni};
            DbType[] sType = { DbType.DateTime, DbType.DateTime};
            ParameterDirection[] sDirection = { ParameterDirection.Input, ParameterDirection.Input};
            // The 10000 is passed as the command timeout; the return code is discarded.
            return AcessoTabelasIXTEREN.ExecuteReader(PROC_REM3044_CONSULTA_EVENTOS, sName, ref sValues, sType, sDirection, 10000, out _);
        }
        public void CloseConnection()
        {
            AcessoTabelasIXTEREN.CloseConnection();
        }
    }
}
