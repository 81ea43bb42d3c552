/*
 * Looks up, lists, inserts and updates indexer records through stored procedures, mapping rows
 * with PreencherDataSetIndexador. The single lookup and the list share one consulta procedure, and
 * the list passes 0 as the code and maps every row it gets back.
 */
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherIndexador : DispatcherBaseJD
    {
        const string PROC_INDEXADOR_INCLUIR = "JD_SP_INDEXADOR_INCLUIR";
        const string PROC_INDEXADOR_ALTERAR = "JD_SP_INDEXADOR_ALTERAR";
        const string PROC_INDEXADOR_CONSULTA = "JD_SP_INDEXADOR_CONSULTA";

        public Indexador ConsultarIndexador(int pCodigoIndexador)
        {
            Indexador indexador = null;

            var parameters = new object[] { pCodigoIndexador };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_INDEXADOR_CONSULTA, ref parameters);

            // Checking Tables.Count first keeps Tables[0] from throwing when no result set comes
            // back; no rows gives null.
            if (oDados.Tables.Count > 0 && oDados.Tables[0].Rows.Count > 0)
            {
                indexador = PreencherDataSetIndexador(oDados.Tables[0].Rows[0]);
            }

            return indexador;
        }

        public Indexadores ConsultarIndexadoresLista()
        {
            // Stays null unless at least one row comes back, so callers get null rather than an
            // empty collection.
            Indexadores indexadores = null;

            var parameters = new object[] { 0 };
            DataSet data = AcessoTabelasIXTEREN.ObterRegistros(PROC_INDEXADOR_CONSULTA, ref parameters);

            if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                indexadores = new Indexadores();
                foreach (DataRow dr in data.Tables[0].Rows)
                {
                    indexadores.Add(PreencherDataSetIndexador(dr));
                }
            }

            return indexadores;
        }

        public void IncluirIndexador(Indexador pIndexador)
        {
            // Taken straight from the object's properties; the insert and the update send the same
            // six values, code first, so only the procedure name decides the action.
            var parameters = new object[] { pIndexador.CodigoIndexador, pIndexador.NomeIndexador, pIndexador.TipoDeCalculo, pIndexador.TPSC, pIndexador.DUDC, pIndexador.PREPOS };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_INDEXADOR_INCLUIR, ref parameters);
        }

        public void AlterarIndexador(Indexador pIndexador)
        {
            var parameters = new object[] { pIndexador.CodigoIndexador, pIndexador.NomeIndexador, pIndexador.TipoDeCalculo, pIndexador.TPSC, pIndexador.DUDC, pIndexador.PREPOS };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_INDEXADOR_ALTERAR, ref parameters);
        }

        /// <summary>
        /// Every column but IDCODIND is read as text, so DBNull there becomes an empty string,
        /// while a DBNull code makes Convert.ToInt32 throw.
        /// </summary>
        private Indexador PreencherDataSetIndexador(DataRow dr)
        {
            return new Indexador
            {
                CodigoIndexador = Convert.ToInt32(dr["IDCODIND"]),
                NomeIndexador = Convert.ToString(dr["IDNOMEIND"]),
                TipoDeCalculo = Convert.ToString(dr["IDTPCALC"]),
                TPSC = Convert.ToString(dr["IDTXSC"]),
                DUDC = Convert.ToString(dr["IDDUDC"]),
                PREPOS = Convert.ToString(dr["IDPREPOS"])
            };
        }
    }
}
