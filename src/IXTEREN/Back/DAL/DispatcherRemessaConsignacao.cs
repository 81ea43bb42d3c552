/*
 * Looks up open installments for one employer and agreement within a date window. The four values
 * first pass through the inherited TratarValoresNulos, whose returned array replaces the original,
 * and then go to ObterRegistros.
 */
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherRemessaConsignacao : DispatcherBaseJD
    {
        #region Declaracao

        private const string PROC_CONSULTA_PARCELAS = "IXTEREN_SP_REMCONSIG_CONSULTA_PARCELAS_V11";

        #endregion

        public DispatcherRemessaConsignacao() : base()
        {
        }

        public DataSet ConsultarParcelasAbertoEmpregador(System.Int32 pCodigoEmpregador, DateTime pDataInicio, DateTime pDataFim, System.Int32 pIdConvenio)
        {
            object[] valores = { pCodigoEmpregador, pDataInicio, pDataFim, pIdConvenio};
            valores = TratarValoresNulos(valores);
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTA_PARCELAS, ref valores);
        }
    }
}
