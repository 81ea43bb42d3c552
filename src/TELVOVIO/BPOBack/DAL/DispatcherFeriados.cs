/*
 * Maps holiday records, keyed by date, to and from stored procedures, and supplies the raw holiday
 * data set for CSV export through IExtrairDadosCSV. Lookups and paged lists turn rows into Feriado
 * objects through PreencherDataSetFeriado. The paged list and its total share one procedure,
 * switched by an "N"/"S" flag.
 */
using IXTEREN.Dados;
using IXTEREN.Padrao.Interfaces;
using TELVOVIO.BPOBack.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherFeriados : DispatcherBaseJD, IExtrairDadosCSV
    {
        private const string PROC_FERIADOS_CONSULTA_DATA = "JD_SP_FERIADOS_CONSULTA_DATA";
        private const string PROC_FERIADOS_INCLUIR = "JD_SP_FERIADOS_INCLUIR";
        private const string PROC_FERIADOS_EXCLUIR = "JD_SP_FERIADOS_EXCLUIR";
        private const string PROC_FERIADOS_ALTERAR = "JD_SP_FERIADOS_ALTERAR";
        private const string PROC_FERIADOS_CONSULTA_LISTA_PAGINADA = "JD_SP_FERIADOS_CONSULTA_LISTA_PAG";
        private const string PROC_FERIADOS_DATASET_CSV = "JD_SP_FERIADOS_DATASET_CSV_V1";

        public Feriado ConsultarFeriado(DateTime pDataFeriado)
        {
            object[] vParam = new object[] { pDataFeriado };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_FERIADOS_CONSULTA_DATA, ref vParam);
            // Returns null when the first table has no row for that date; only the first row is
            // used.
            Feriado oFeriado = null;
            if (dsResultado.Tables[0].Rows.Count > 0)
            {
                oFeriado = PreencherDataSetFeriado(dsResultado.Tables[0].Rows[0]);
            }

            return oFeriado;
        }

        public void IncluirFeriado(DateTime pDataFeriado, string pDescricao)
        {
            object[] vParam = new object[] { pDataFeriado, pDescricao };
            // Writes go through ObterRegistros and the returned DataSet is discarded, unlike the
            // other dispatchers, which use ExecutarRequisicao for inserts and updates.
            AcessoTabelasJD.ObterRegistros(PROC_FERIADOS_INCLUIR, ref vParam);
        }

        public void ExcluirFeriado(DateTime pDataFeriado)
        {
            object[] vParam = new object[] { pDataFeriado };
            AcessoTabelasJD.ObterRegistros(PROC_FERIADOS_EXCLUIR, ref vParam);
        }

        public void AlterarFeriado(DateTime pDataFeriado, string pDescricao)
        {
            object[] vParam = new object[] { pDataFeriado, pDescricao };
            AcessoTabelasJD.ObterRegistros(PROC_FERIADOS_ALTERAR, ref vParam);
        }

        public Feriados ConsultarFeriados_ListaPaginada(DateTime pDataFeriado, string pDescricao, int pStartRow, int pMaxRows)
        {
            Feriados listaFeriados = new Feriados();
            // Slots: date filter, description filter, "N" for row mode, first row, maximum rows,
            // and a trailing 0 in the slot that the count variant reads.
            object[] vParam = new object[] { pDataFeriado, pDescricao, "N", pStartRow, pMaxRows, 0 };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_FERIADOS_CONSULTA_LISTA_PAGINADA, ref vParam);
            foreach (DataRow dr in dsResultado.Tables[0].Rows)
            {
                listaFeriados.Add(PreencherDataSetFeriado(dr));
            }

            return listaFeriados;
        }

        public int ConsultarFeriados_QtdListaPaginada(DateTime pDataFeriado, string pDescricao)
        {
            object[] vParam = new object[] { pDataFeriado, pDescricao, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_FERIADOS_CONSULTA_LISTA_PAGINADA, ref vParam);
            // The count comes from the last array slot once the call writes it back through ref;
            // with "S" the paging values are sent as 0 and 0.
            return Convert.ToInt32(vParam[vParam.Length - 1]);
        }

        private Feriado PreencherDataSetFeriado(DataRow dr)
        {
            // DataFeriado uses Convert.ToDateTime, which throws on DBNull, while a DBNull
            // description becomes an empty string.
            return new Feriado()
            {
                DataFeriado = Convert.ToDateTime(dr["FEDTFER"]),
                DescricaoFeriado = Convert.ToString(dr["FEDESCRICAO"])
            };
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // The login is the only parameter, and the DataSet is returned unchanged, with no row
            // mapping.
            object[] vParam = new object[] { pLoginUsuario };
            return AcessoTabelasJD.ObterRegistros(PROC_FERIADOS_DATASET_CSV, ref vParam);
        }
    }
}
