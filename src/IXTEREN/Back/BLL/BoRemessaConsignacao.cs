/*
 * Passes an employer's open-installment query for a date range to a new
 * DispatcherRemessaConsignacao; when omitted, pIdConvenio defaults to 0 and is passed through.
 */
using System;
using System.Data;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoRemessaConsignacao
    {
        public DataSet ConsultarParcelasAbertoEmpregador(int pCodigoEmpregador, DateTime pDataInicio, DateTime pDataFim, int pIdConvenio = 0)
        {
            return new DispatcherRemessaConsignacao().ConsultarParcelasAbertoEmpregador(
                pCodigoEmpregador, pDataInicio, pDataFim, pIdConvenio);

        }//ConsultarParcelasAbertoEmpregador
    }
}
