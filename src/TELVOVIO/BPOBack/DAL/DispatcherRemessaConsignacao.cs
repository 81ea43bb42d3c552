/*
 * Queries open installments for one employer within a date range. The three arguments go
 * positionally to a single stored procedure, and the resulting DataSet is returned as is.
 */
using IXTEREN.Dados;
using System;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherRemessaConsignacao : DispatcherBaseJD
    {
        #region Constantes/Campos

        private const string PROC_CONSULTA_PARCELAS = "JD_SP_REMCONSIG_CONSULTA_PARCELAS_V7";

        #endregion Constantes/Campos

        #region Construtores

        public DispatcherRemessaConsignacao() { }

        #endregion Construtores

        #region Métodos

        public System.Data.DataSet ConsultarParcelasAbertoEmpregador(int pCodigoEmpregador, DateTime pDataInicio, DateTime pDataFim)
        {
            // The order is employer, start date, then end date, matching the procedure's
            // positional parameters.
            object[] lParametros = new object[] { pCodigoEmpregador, pDataInicio, pDataFim };
            return AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_PARCELAS, ref lParametros);
        }

        #endregion Métodos
    }
}
