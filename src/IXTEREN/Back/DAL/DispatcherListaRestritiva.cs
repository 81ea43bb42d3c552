/*
 * Records and queries restrictive-list entries for a CPF or CNPJ through stored procedures, and
 * supplies a CSV export dataset. One consulta procedure serves two reads. With
 * Constantes.CondicaoNao it backs the single lookup, which keeps only the first row, and with
 * Constantes.CondicaoSim it backs the history, which keeps every row. Both reads map rows through
 * PreencherDataSetListaRestritiva.
 */
using IXTEREN.Back.DML;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherListaRestritiva : DispatcherBaseJD, IExtrairDadosCSV
    {
        const string PROC_LISTARESTRITIVA_INCLUIR = "JD_SP_LISTARESTRITIVA_INCLUIR_V2";
        const string PROC_LISTARESTRITIVA_CONSULTA_CPF = "JD_SP_LISTARESTRITIVA_CONSULTA_CPF_V3";
        const string PROC_LISTARESTRITIVA_CSV = "JD_SP_LISTARESTRITIVA_CSV_V2";

        /// <summary>
        /// pSituacao is converted through TiposBack before sending, and the other arguments go as
        /// given.
        /// </summary>
        public void IncluirListaRestritiva(string pCpfCnpj, TiposBack.TipoSituacao pSituacao, string pTipoComando, string pLoginUsuario, string pMotivo)
        {
            // The timestamp is DateTime.Now from the application server, time of day included.
            var parameter = new object[] { pCpfCnpj, TiposBack.ConverterTipoSituacao(pSituacao), pTipoComando, pLoginUsuario, pMotivo, DateTime.Now };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_LISTARESTRITIVA_INCLUIR, ref parameter);
        }

        public ListaRestritiva ConsultaCpfCnpj(string pCpfCnpj)
        {
            ListaRestritiva listaRestritiva = null;

            var parameter = new object[] { pCpfCnpj, Constantes.CondicaoNao };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_LISTARESTRITIVA_CONSULTA_CPF, ref parameter);

            // No result set or no rows gives null; otherwise only the first row is kept, in
            // whatever order the procedure returns them.
            if (oDados.Tables.Count > 0 && oDados.Tables[0].Rows.Count > 0)
            {
                listaRestritiva = PreencherDataSetListaRestritiva(oDados.Tables[0].Rows[0]);
            }

            return listaRestritiva;
        }

        public List<ListaRestritiva> ConsultaHistoricoCpfCnpj(string pCpfCnpj)
        {
            // Null, not an empty list, when nothing is found.
            List<ListaRestritiva> listaRestritiva = null;

            var parameter = new object[] { pCpfCnpj, Constantes.CondicaoSim };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_LISTARESTRITIVA_CONSULTA_CPF, ref parameter);

            if (oDados.Tables.Count > 0 && oDados.Tables[0].Rows.Count > 0)
            {
                listaRestritiva = new List<ListaRestritiva>();
                foreach (DataRow dr in oDados.Tables[0].Rows)
                {
                    listaRestritiva.Add(PreencherDataSetListaRestritiva(dr));

                }
            }

            return listaRestritiva;
        }

        /// <summary>
        /// LRID, LRNRSEQ and LRDTCAD throw InvalidCastException on DBNull, while the text columns
        /// become empty strings. LRSTATUS is turned back into a situation through TiposBack.
        /// </summary>
        private ListaRestritiva PreencherDataSetListaRestritiva(DataRow dr)
        {
            return new ListaRestritiva
            {
                ID = Convert.ToInt32(dr["LRID"]),
                CpfCnpj = Convert.ToString(dr["LRCGC"]),
                DataCadastro = Convert.ToDateTime(dr["LRDTCAD"]),
                LoginCadastro = Convert.ToString(dr["LRUSUCAD"]),
                Motivo = Convert.ToString(dr["LRMOTIVO"]),
                NrSeq = Convert.ToInt32(dr["LRNRSEQ"]),
                Situacao = TiposBack.ConverterTipoSituacao(Convert.ToString(dr["LRSTATUS"])),
                TipoCommando = Convert.ToString(dr["LRTPCOM"])
            };
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // Called with an empty argument array, and the DataSet is returned unmapped.
            var parameters = new object[] { };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_LISTARESTRITIVA_CSV, ref parameters);
        }
    }
}
