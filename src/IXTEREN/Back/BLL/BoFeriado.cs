/*
 * Maintains holidays by forwarding to a new DispatcherFeriados per call. It implements
 * IExtrairDadosCSV by exposing the holiday data as a DataSet for CSV export. A holiday is
 * identified by its date: lookup, delete and update all take the date, and update receives only
 * the date and a new description.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using IXTEREN.Padrao.Interfaces;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoFeriado : IExtrairDadosCSV
    {
        public Feriado ConsultarFeriado(DateTime pDataFeriado)
        {
            DispatcherFeriados lDspFeriados = new DispatcherFeriados();
            return lDspFeriados.ConsultarFeriado(pDataFeriado);
        }


        /// <summary>
        /// The page and ConsultarFeriados_QtdListaPaginada take the same date and description
        /// filters, so a pager should pass identical filters to both to keep the count and the rows
        /// in step.
        /// </summary>
        public Feriados ConsultarFeriados_ListaPaginada(DateTime pDataFeriado, string pDescricao, int pStartRow, int pMaxRows)
        {
            DispatcherFeriados lDspFeriados = new DispatcherFeriados();
            return lDspFeriados.ConsultarFeriados_ListaPaginada(pDataFeriado, pDescricao, pStartRow, pMaxRows);
        }


        public int ConsultarFeriados_QtdListaPaginada(DateTime pDataFeriado, string pDescricao)
        {
            DispatcherFeriados lDspFeriados = new DispatcherFeriados();
            return lDspFeriados.ConsultarFeriados_QtdListaPaginada(pDataFeriado, pDescricao);

        }


        public void IncluirFeriado(DateTime pDataFeriado, string pDescricao)
        {
            DispatcherFeriados lDspFeriados = new DispatcherFeriados();
            lDspFeriados.IncluirFeriado(pDataFeriado, pDescricao);
        }


        public void ExcluirFeriado(DateTime pDataFeriado)
        {
            DispatcherFeriados lDspFeriados = new DispatcherFeriados();
            lDspFeriados.ExcluirFeriado(pDataFeriado);
        }


        public void AlterarFeriado(DateTime pDataFeriado, string pDescricao)
        {
            DispatcherFeriados lDspFeriados = new DispatcherFeriados();
            lDspFeriados.AlterarFeriado(pDataFeriado, pDescricao);
        }
        /// <summary>
        /// The login is passed on to the dispatcher; nothing here uses it.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherFeriados lDispatcherFeriados = new DispatcherFeriados();
            return lDispatcherFeriados.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
