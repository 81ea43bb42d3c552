/*
 * Business-layer facade for holidays keyed by date. It covers single lookup, a paged search with a
 * matching count, insert, update, delete and CSV export. Each call constructs a new
 * DispatcherFeriados and passes its arguments straight through. The class also implements
 * IExtrairDadosCSV, which GetDataSetToCSV satisfies by returning the dispatcher's DataSet for the
 * given login.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using IXTEREN.Padrao.Interfaces;
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;
    using System;
    using System.Data;
    
    public class BoFeriado : IExtrairDadosCSV
    {
        public Feriado ConsultarFeriado(DateTime pDataFeriado)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();

            return dispatcherFeriados.ConsultarFeriado(pDataFeriado);
        }

        /// <summary>
        /// The date and the description together form the filter, and pStartRow and pMaxRows select
        /// the page. Use the same two filter values with ConsultarFeriados_QtdListaPaginada so the
        /// total matches the pages shown.
        /// </summary>
        public Feriados ConsultarFeriados_ListaPaginada(DateTime pDataFeriado, string pDescricao, int pStartRow, int pMaxRows)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();

            return dispatcherFeriados.ConsultarFeriados_ListaPaginada(pDataFeriado, pDescricao, pStartRow, pMaxRows);
        }

        public Int32 ConsultarFeriados_QtdListaPaginada(DateTime pDataFeriado, string pDescricao)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();

            return dispatcherFeriados.ConsultarFeriados_QtdListaPaginada(pDataFeriado, pDescricao);
        }

        public void IncluirFeriado(DateTime pDataFeriado, string pDescricao)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();
            dispatcherFeriados.IncluirFeriado(pDataFeriado, pDescricao);
        }

        /// <summary>
        /// Lookup and delete both take only the date, so within this class the date is what
        /// identifies a holiday.
        /// </summary>
        public void ExcluirFeriado(DateTime pDataFeriado)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();
            dispatcherFeriados.ExcluirFeriado(pDataFeriado);
        }

        /// <summary>
        /// There is no second date parameter, so through this method only the description stored
        /// for an existing date can change. Moving a holiday to another day means deleting it and
        /// including it again.
        /// </summary>
        public void AlterarFeriado(DateTime pDataFeriado, string pDescricao)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();
            dispatcherFeriados.AlterarFeriado(pDataFeriado, pDescricao);
        }

        /// <summary>
        /// Required by IExtrairDadosCSV. It returns the dispatcher's DataSet for the given login
        /// without changing it.
        /// </summary>
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherFeriados dispatcherFeriados = new DispatcherFeriados();
            return dispatcherFeriados.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
