/*
 * Records and reads back source lookups through four stored procedures. One inserts a lookup. Two
 * fetch a single lookup: one by promotora, loja, type, method and three keys, the other by ID. The
 * fourth lists lookups for a login, promotora, user, method and keys. Enum arguments go through
 * the TiposBack converters on the way in, and the integer columns CFCODFONTE and CFMETODO go back
 * through the int overloads on the way out. The same column-to-property mapping is written out in
 * three places, so a column change must be made in each of them.
 */
using System;
using System.Data;
using IXTEREN.Util.Dados;
using TELVOVIO.BPOBack.DML;
using IXTEREN.Util.Tipos;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherConsultaFonte : DispatcherBaseJD
    {
        /// <summary>
        /// Procedure names are kept as constants and passed to AcessoTabelasJD with an untyped
        /// object array, so array position is the only thing that ties a value to a procedure
        /// parameter.
        /// </summary>
        private const string PROC_CONSULTAFONTE_INCLUIR = "JD_SP_CONSULTAFONTE_INCLUIR";
        private const string PROC_CONSULTAFONTE_CONSULTA = "JD_SP_CONSULTAFONTE_CONSULTA";
        private const string PROC_CONSULTAFONTE_ID = "JD_SP_CONSULTAFONTE_ID";
        private const string PROC_CONSULTAFONTE_LISTA = "JD_SP_CONSULTAFONTE_LISTA";

        /// <summary>
        /// Incluir Consulta
        /// </summary>
        public void IncluirConsulta(int pCodigoPromotora, int pCodigoLoja, string pUsuario, int pCodigoPlano, int pSequencial, string pValidadePlano, TiposBack.TipoConsultaFonte pTipoConsultaFonte, TiposBack.MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            // The array order is promotora, loja, user, plan, sequence, plan validity, type,
            // method, then the three keys; reordering or inserting a value shifts every later
            // argument. The plan validity is passed as a string and is not parsed here.
            object[] parametros = new object[] { pCodigoPromotora, pCodigoLoja, pUsuario, pCodigoPlano, pSequencial, pValidadePlano, TiposBack.ConverterTipoConsultaFonte(pTipoConsultaFonte), TiposBack.ConverterMetodoConsultaFonte(pMetodo), pChave1, pChave2, pChave3 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONSULTAFONTE_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Consultar o Dataset de uma Consulta
        /// </summary>
        /// <returns>uma única Consulta do DataTable</returns>
        public ConsultaFonte ConsultarBase(int pCodigoPromotora, int pCodigoLoja, TiposBack.TipoConsultaFonte pTipoConsultaFonte, TiposBack.MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            // Stays null when the procedure returns no DataSet, no table or no rows, so callers
            // must treat null as no matching lookup.
            ConsultaFonte ret = null;
            object[] parametros = new object[] { pCodigoPromotora, pCodigoLoja, 
                TiposBack.ConverterTipoConsultaFonte(pTipoConsultaFonte), TiposBack.ConverterMetodoConsultaFonte(pMetodo), 
                pChave1, pChave2, pChave3 };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAFONTE_CONSULTA, ref parametros);

            // Only the first row of the first table is read, and any further rows matching the
            // same filter are ignored. Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so
            // a null in CFID, CFCODPROM, CFCODLOJA, CFDATA, CFCODFONTE or CFMETODO fails the call,
            // while Convert.ToString turns a null key column into an empty string.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = new ConsultaFonte();
                ret.ID = Convert.ToInt32(ds.Tables[0].Rows[0]["CFID"]);
                ret.CodigoPromotora = Convert.ToInt32(ds.Tables[0].Rows[0]["CFCODPROM"]);
                ret.CodigoLoja = Convert.ToInt32(ds.Tables[0].Rows[0]["CFCODLOJA"]);
                ret.Usuario = Convert.ToString(ds.Tables[0].Rows[0]["CFUSUARIO"]);
                ret.DataConsulta = Convert.ToDateTime(ds.Tables[0].Rows[0]["CFDATA"]);
                ret.TipoConsultaFonte = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(ds.Tables[0].Rows[0]["CFCODFONTE"]));
                ret.MetodoConsultaFonte = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(ds.Tables[0].Rows[0]["CFMETODO"]));
                ret.Chave1 = Convert.ToString(ds.Tables[0].Rows[0]["CFCHAVE1"]);
                ret.Chave2 = Convert.ToString(ds.Tables[0].Rows[0]["CFCHAVE2"]);
                ret.Chave3 = Convert.ToString(ds.Tables[0].Rows[0]["CFCHAVE3"]);
            }

            return ret;
        }

        /// <summary>
        /// Consultar Consulta por ID
        /// </summary>
        /// <returns>uma única Consulta do DataTable</returns>
        public ConsultaFonte ConsultarID(int pIDConsulta)
        {
            // Follows the same null-on-empty rule and first-row mapping as ConsultarBase, but is
            // keyed only by the record ID.
            ConsultaFonte ret = null;
            object[] parametros = new object[] { pIDConsulta };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAFONTE_ID, ref parametros);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = new ConsultaFonte();
                ret.ID = Convert.ToInt32(ds.Tables[0].Rows[0]["CFID"]);
                ret.CodigoPromotora = Convert.ToInt32(ds.Tables[0].Rows[0]["CFCODPROM"]);
                ret.CodigoLoja = Convert.ToInt32(ds.Tables[0].Rows[0]["CFCODLOJA"]);
                ret.Usuario = Convert.ToString(ds.Tables[0].Rows[0]["CFUSUARIO"]);
                ret.DataConsulta = Convert.ToDateTime(ds.Tables[0].Rows[0]["CFDATA"]);
                ret.TipoConsultaFonte = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(ds.Tables[0].Rows[0]["CFCODFONTE"]));
                ret.MetodoConsultaFonte = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(ds.Tables[0].Rows[0]["CFMETODO"]));
                ret.Chave1 = Convert.ToString(ds.Tables[0].Rows[0]["CFCHAVE1"]);
                ret.Chave2 = Convert.ToString(ds.Tables[0].Rows[0]["CFCHAVE2"]);
                ret.Chave3 = Convert.ToString(ds.Tables[0].Rows[0]["CFCHAVE3"]);

            }

            return ret;
        }

        /// <summary>
        /// Consultar Lista de Consulta do DataTable
        /// </summary>
        /// <returns>os Consultas do DataTable</returns>
        public ConsultasFonte ConsultarListaDeConsultas(string pLoginUsuario, int pCodigoPromotora, string pUsuario, TiposBack.MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            // Created before the call, so the result is an empty collection rather than null when
            // there is no DataSet, no table or no rows.
            ConsultasFonte ret = new ConsultasFonte();
            // Unlike ConsultarBase, this filter carries no loja or type code; it adds the login
            // and the user, and converts the method code the same way.
            object[] parametros = new object[] { pLoginUsuario, pCodigoPromotora, pUsuario, TiposBack.ConverterMetodoConsultaFonte(pMetodo), pChave1, pChave2, pChave3 };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAFONTE_LISTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0)
            {
                // Each row becomes one ConsultaFonte, added in table order; a DBNull in a numeric
                // or date column throws and stops the whole list.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ConsultaFonte Consulta = new ConsultaFonte();
                    Consulta.ID = Convert.ToInt32(dr["CFID"]);
                    Consulta.CodigoPromotora = Convert.ToInt32(dr["CFCODPROM"]);
                    Consulta.CodigoLoja = Convert.ToInt32(dr["CFCODLOJA"]);
                    Consulta.Usuario = Convert.ToString(dr["CFUSUARIO"]);
                    Consulta.DataConsulta = Convert.ToDateTime(dr["CFDATA"]);
                    Consulta.TipoConsultaFonte = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(dr["CFCODFONTE"]));
                    Consulta.MetodoConsultaFonte = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(dr["CFMETODO"]));
                    Consulta.Chave1 = Convert.ToString(dr["CFCHAVE1"]);
                    Consulta.Chave2 = Convert.ToString(dr["CFCHAVE2"]);
                    Consulta.Chave3 = Convert.ToString(dr["CFCHAVE3"]);

                    ret.Add(Consulta);
                }
            }

            return ret;
        }
    }
}
