/*
 * Maintains the holiday table, keyed by date, through stored procedures: lookup, insert, delete,
 * update, a paginated search with a separate count, and a CSV export dataset for the
 * IExtrairDadosCSV contract. Reads go through PreencherDataSetFeriado, which maps the date and
 * description columns. The insert, delete and update calls use ObterRegistros and do not read the
 * DataSet it returns.
 */
using IXTEREN.Back.DML;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherFeriados : DispatcherBaseJD, IExtrairDadosCSV
    {
        const string PROC_FERIADOS_CONSULTA_DATA = "JD_SP_FERIADOS_CONSULTA_DATA";
        const string PROC_FERIADOS_INCLUIR = "JD_SP_FERIADOS_INCLUIR";
        const string PROC_FERIADOS_EXCLUIR = "JD_SP_FERIADOS_EXCLUIR";
        const string PROC_FERIADOS_ALTERAR = "JD_SP_FERIADOS_ALTERAR";
        const string PROC_FERIADOS_CONSULTA_LISTA_PAGINADA = "JD_SP_FERIADOS_CONSULTA_LISTA_PAG";
        const string PROC_FERIADOS_DATASET_CSV = "JD_SP_FERIADOS_DATASET_CSV_V1";

        public Feriado ConsultarFeriado(DateTime pDataFeriado)
        {
            var parameters = new object[] { pDataFeriado };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_FERIADOS_CONSULTA_DATA, ref parameters);

            Feriado feriado = null;

            // The lookup is by exact date, and no row means null.
            if (oDados.Tables[0].Rows.Count > 0)
            {
                feriado = PreencherDataSetFeriado(oDados.Tables[0].Rows[0]);
            }

            return feriado;
        }

        public void IncluirFeriado(DateTime pDataFeriado, string pDescricao)
        {
            var parameters = new object[] { pDataFeriado, pDescricao };
            AcessoTabelasIXTEREN.ObterRegistros(PROC_FERIADOS_INCLUIR, ref parameters);
        }

        public void ExcluirFeriado(DateTime pDataFeriado)
        {
            var parameters = new object[] { pDataFeriado };
            AcessoTabelasIXTEREN.ObterRegistros(PROC_FERIADOS_EXCLUIR, ref parameters);
        }

        public void AlterarFeriado(DateTime pDataFeriado, string pDescricao)
        {
            var parameters = new object[] { pDataFeriado, pDescricao };
            AcessoTabelasIXTEREN.ObterRegistros(PROC_FERIADOS_ALTERAR, ref parameters);
        }

        public Feriados ConsultarFeriados_ListaPaginada(DateTime pDataFeriado, string pDescricao, int pStartRow, int pMaxRows)
        {
            var feriados = new Feriados();
            // Six values: the date and description filters, the "N" flag for rows, the start row,
            // the page size, and a trailing 0 for the count slot, which this method does not read.
            var parameters = new object[] { pDataFeriado, pDescricao, "N", pStartRow, pMaxRows, 0 };
            var db = AcessoTabelasIXTEREN.ObterRegistros(PROC_FERIADOS_CONSULTA_LISTA_PAGINADA, ref parameters);

            foreach (DataRow dataRow in db.Tables[0].Rows)
            {
                feriados.Add(PreencherDataSetFeriado(dataRow));
            }

            return feriados;
        }

        public int ConsultarFeriados_QtdListaPaginada(DateTime pDataFeriado, string pDescricao)
        {
            var parameters = new object[] { pDataFeriado, pDescricao, "S", 0, 0, 0 };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_FERIADOS_CONSULTA_LISTA_PAGINADA, ref parameters);
            // The total comes from the last array element after the ExecutarRequisicao call, which
            // receives the array by ref; the paging values are zero because only the count is
            // wanted.
            return Convert.ToInt32(parameters[parameters.Length - 1]);
        }

        /// <summary>
        /// Convert.ToDateTime throws InvalidCastException on a DBNull FEDTFER, so every row needs a
        /// date, while a DBNull description becomes an empty string.
        /// </summary>
        private Feriado PreencherDataSetFeriado(DataRow dr)
        {
            return new Feriado
            {
                DataFeriado = Convert.ToDateTime(dr["FEDTFER"]),
                DescricaoFeriado = Convert.ToString(dr["FEDESCRICAO"])
            };
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // The user login is the procedure's only argument, and the DataSet comes back as
            // returned, with no mapping.
            var parameters = new object[] { pLoginUsuario };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_FERIADOS_DATASET_CSV, ref parameters);
        }
    }
}
