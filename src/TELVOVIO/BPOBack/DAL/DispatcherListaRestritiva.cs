/*
 * Records CPF/CNPJ entries on a restrictive list and queries them, using one consultation
 * procedure in two modes. With the Constantes.CondicaoNao flag it yields one object from the first
 * row. With CondicaoSim it yields a list of every returned row. Both modes map rows through
 * PreencherDataSetListaRestritiva, and the class also implements IExtrairDadosCSV to hand the full
 * list to CSV export.
 */
using IXTEREN.Dados;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util;
using TELVOVIO.BPOBack.DML;
using System;
using System.Collections.Generic;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherListaRestritiva : DispatcherBaseJD, IExtrairDadosCSV
    {

        private const string PROC_LISTARESTRITIVA_INCLUIR = "JD_SP_LISTARESTRITIVA_INCLUIR_V2";
        private const string PROC_LISTARESTRITIVA_CONSULTA_CPF = "JD_SP_LISTARESTRITIVA_CONSULTA_CPF_V2";
        private const string PROC_LISTARESTRITIVA_CSV = "JD_SP_LISTARESTRITIVA_CSV";

        public DispatcherListaRestritiva()
        { }

        public void IncluirListaRestritiva(String pCpfCnpj, TiposBack.TipoSituacao pSituacao, String pTipoComando, String pLoginUsuario, String pMotivo)
        {

            // The timestamp is DateTime.Now on the calling machine at the moment of the call, not
            // a value supplied by the caller; the situation is converted to its procedure code.
            object[] vParams = new object[] { pCpfCnpj, TiposBack.ConverterTipoSituacao(pSituacao), pTipoComando, pLoginUsuario, pMotivo, DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_LISTARESTRITIVA_INCLUIR, ref vParams);

        }

        public ListaRestritiva ConsultaCpfCnpj(String pCpfCnpj)
        {
            ListaRestritiva oListaRestritiva = null;
            // Only the first row is mapped; returns null when no table or no row comes back.
            object[] vParams = new object[] { pCpfCnpj, Constantes.CondicaoNao };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_LISTARESTRITIVA_CONSULTA_CPF, ref vParams);
            
            if (dsResultado.Tables.Count > 0 && dsResultado.Tables[0].Rows.Count > 0)
            {
                oListaRestritiva = PreencherDataSetListaRestritiva(dsResultado.Tables[0].Rows[0]);
            }
            return oListaRestritiva;
        }
        public List<ListaRestritiva> ConsultaHistoricoCpfCnpj(String pCpfCnpj)
        {
            List<ListaRestritiva> oListaRestritiva = null;
            // Returns null rather than an empty list when nothing matches, so callers must check
            // before iterating.
            object[] vParams = new object[] { pCpfCnpj, Constantes.CondicaoSim };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_LISTARESTRITIVA_CONSULTA_CPF, ref vParams);

            if (dsResultado.Tables.Count > 0 && dsResultado.Tables[0].Rows.Count > 0)
            {
                oListaRestritiva = new List<ListaRestritiva>();
                foreach (DataRow dr in dsResultado.Tables[0].Rows)
                {
                    oListaRestritiva.Add(PreencherDataSetListaRestritiva(dr));
                }
            }
            return oListaRestritiva;
        }

        #region Metodos Privados
        private ListaRestritiva PreencherDataSetListaRestritiva(DataRow dr)
        {
            // LRID, LRNRSEQ and LRDTCAD throw on DBNull through the Int32 and DateTime
            // conversions; LRSTATUS goes through the string overload of ConverterTipoSituacao.
            return new ListaRestritiva()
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
        #endregion

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            // The login argument is not forwarded; the procedure is called with an empty parameter
            // array.
            object[] vParam = new object[] { };
            return AcessoTabelasJD.ObterRegistros(PROC_LISTARESTRITIVA_CSV, ref vParam);
        }
    }
}
