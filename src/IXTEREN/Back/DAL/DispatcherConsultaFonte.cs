/*
 * Records and reads source-consultation entries (ConsultaFonte) through four stored procedures
 * called via AcessoTabelasIXTEREN. The TipoConsultaFonte and MetodoConsultaFonte enums are
 * converted to database codes with TiposBack before sending. The integers read back are converted
 * to enums with the matching TiposBack overloads. The two single-record lookups share the same
 * column mapping and return null when no row is found, while the list query always returns a
 * collection, which may be empty.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using IXTEREN.Back.DML;
using System.Data.Common;
using IXTEREN.Dados;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Implementação das chamadas as store procedures do IXTEREN via Net
    /// </summary>
    internal class DispatcherConsultaFonte : DispatcherBaseJD
    {
        /// <summary>
        /// Procedure names. Each call's object array must follow the parameter order of the
        /// procedure it names.
        /// </summary>
        private const string PROC_CONSULTAFONTE_INCLUIR = "JD_SP_CONSULTAFONTE_INCLUIR";
        private const string PROC_CONSULTAFONTE_CONSULTA = "JD_SP_CONSULTAFONTE_CONSULTA";
        private const string PROC_CONSULTAFONTE_ID = "JD_SP_CONSULTAFONTE_ID";
        private const string PROC_CONSULTAFONTE_LISTA = "JD_SP_CONSULTAFONTE_LISTA";

        #region Métodos para chamar procedures do Cliente

        /// <summary>
        /// Sends eleven positional values: promotora, loja, user, plan code, sequence, plan
        /// validity, type code, method code and three keys. Nothing is returned, and the result of
        /// ExecutarRequisicao is ignored.
        /// </summary>
        public void IncluirConsulta(int pCodigoPromotora, int pCodigoLoja, string pUsuario, int pCodigoPlano, int pSequencial, string pValidadePlano, TiposBack.TipoConsultaFonte pTipoConsultaFonte, TiposBack.MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            Debug.WriteLine("Assinatura -> IncluirConsulta (int)");

            // Both enums are turned into their database codes here, so adding an enum member
            // requires a matching TiposBack conversion.
            object[] parms = { pCodigoPromotora, pCodigoLoja, pUsuario, pCodigoPlano, pSequencial, pValidadePlano, TiposBack.ConverterTipoConsultaFonte(pTipoConsultaFonte), TiposBack.ConverterMetodoConsultaFonte(pMetodo), pChave1, pChave2, pChave3 };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CONSULTAFONTE_INCLUIR, ref parms);
        }

        /// <summary>
        /// Looks up by promotora, loja, type, method and the three keys only. User, plan and
        /// sequence are not part of the match.
        /// </summary>
        public ConsultaFonte ConsultarBase(int pCodigoPromotora, int pCodigoLoja, TiposBack.TipoConsultaFonte pTipoConsultaFonte, TiposBack.MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            Debug.WriteLine("Assinatura -> ConsultarBase (string)");

            object[] parms = { pCodigoPromotora, pCodigoLoja, TiposBack.ConverterTipoConsultaFonte(pTipoConsultaFonte), TiposBack.ConverterMetodoConsultaFonte(pMetodo), pChave1, pChave2, pChave3 };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAFONTE_CONSULTA, ref parms);

            ConsultaFonte consulta = null;

            // The null and table-count checks mean an empty or missing result gives null rather
            // than an exception.
            if (dsRetorno != null && dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                consulta = new ConsultaFonte();

                // Only the first row is mapped. A DBNull in CFID, CFCODPROM, CFCODLOJA, CFDATA,
                // CFCODFONTE or CFMETODO makes the Convert call throw, while a null key column
                // becomes "".
                consulta.ID                    = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFID"]);
                consulta.CodigoPromotora       = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFCODPROM"]);
                consulta.CodigoLoja            = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFCODLOJA"]);
                consulta.Usuario               = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFUSUARIO"]);
                consulta.DataConsulta          = Convert.ToDateTime(dsRetorno.Tables[0].Rows[0]["CFDATA"]);
                // CFCODFONTE and CFMETODO come back as integers and go through the int overloads
                // of the TiposBack converters. This is the reverse of the conversion done on
                // insert.
                consulta.TipoConsultaFonte     = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFCODFONTE"]));
                consulta.MetodoConsultaFonte   = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFMETODO"]));
                consulta.Chave1                = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFCHAVE1"]);
                consulta.Chave2                = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFCHAVE2"]);
                consulta.Chave3                = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFCHAVE3"]);
            }
            return consulta;
        }

        /// <summary>
        /// Fetches a single entry by its CFID, using the same column mapping as ConsultarBase.
        /// Returns null when the id does not exist.
        /// </summary>
        public ConsultaFonte ConsultarID(int pIDConsulta)
        {
            Debug.WriteLine("Assinatura -> ConsultarBase (string)");

            object[] parms = { pIDConsulta };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAFONTE_ID, ref parms);

            ConsultaFonte consulta = null;

            if (dsRetorno != null && dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                consulta = new ConsultaFonte();

                // This mapping is duplicated from ConsultarBase and ConsultarListaDeConsultas. A
                // column rename has to be applied in all three places.
                consulta.ID = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFID"]);
                consulta.CodigoPromotora = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFCODPROM"]);
                consulta.CodigoLoja = Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFCODLOJA"]);
                consulta.Usuario = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFUSUARIO"]);
                consulta.DataConsulta = Convert.ToDateTime(dsRetorno.Tables[0].Rows[0]["CFDATA"]);
                consulta.TipoConsultaFonte = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFCODFONTE"]));
                consulta.MetodoConsultaFonte = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(dsRetorno.Tables[0].Rows[0]["CFMETODO"]));
                consulta.Chave1 = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFCHAVE1"]);
                consulta.Chave2 = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFCHAVE2"]);
                consulta.Chave3 = Convert.ToString(dsRetorno.Tables[0].Rows[0]["CFCHAVE3"]);
            }
            return consulta;
        }

        /// <summary>
        /// Filters by login, promotora, user, method and the three keys. The consultation type is
        /// not sent, so entries of every type that match come back.
        /// </summary>
        public ConsultasFonte ConsultarListaDeConsultas(string pLoginUsuario, int pCodigoPromotora, string pUsuario, TiposBack.MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            Debug.WriteLine("Assinatura -> ConsultarListaDeConsultas (string)");

            // Only the method enum is converted here. Its code takes the fourth position in the
            // array.
            object[] parms = { pLoginUsuario, pCodigoPromotora, pUsuario, TiposBack.ConverterMetodoConsultaFonte(pMetodo), pChave1, pChave2, pChave3 };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAFONTE_LISTA, ref parms);

            ConsultasFonte consultaList = new ConsultasFonte();

            // There is no row-count check. Zero rows skips the loop and leaves the list empty, and
            // a null DataSet also yields an empty list.
            if (dsRetorno != null && dsRetorno.Tables.Count > 0)
            {
				foreach (DataRow dr in dsRetorno.Tables[0].Rows)
				{
					// Each row becomes one ConsultaFonte, in the order the procedure returns them.
					consultaList.Add(new ConsultaFonte()
					{
                        ID                  = Convert.ToInt32(dr["CFID"]),
				        CodigoPromotora     = Convert.ToInt32(dr["CFCODPROM"]),                        
                        CodigoLoja          = Convert.ToInt32(dr["CFCODLOJA"]),
                        Usuario             = Convert.ToString(dr["CFUSUARIO"]),
                        DataConsulta        = Convert.ToDateTime(dr["CFDATA"]),
                        TipoConsultaFonte   = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(dr["CFCODFONTE"])),
                        MetodoConsultaFonte = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(dr["CFMETODO"])),
                        Chave1              = Convert.ToString(dr["CFCHAVE1"]),
                        Chave2              = Convert.ToString(dr["CFCHAVE2"]),
                        Chave3              = Convert.ToString(dr["CFCHAVE3"])
					});
				}
            }
            // Never null, so callers can iterate the result without checking it.
            return consultaList;
        }
        #endregion
    }
}
