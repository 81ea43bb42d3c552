/*
 * Wraps the CIP agreement stored procedures and turns their result rows into CipConvenio and
 * CipPadraoIF objects. Each public method builds a positional object array, passes it with a
 * procedure name from the constants to AcessoTabelasIXTEREN, and then reads only the first table
 * of the returned DataSet. Single-record lookups return null when no row comes back, and the two
 * paged lists also return null rather than an empty collection. Three private mappers share the
 * column-to-property code: one for the agreement, one for the IF standard, and one for an
 * agreement joined with its IF standard.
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
	internal class DispatcherCIP : DispatcherBaseJD
	{
        /// <summary>
        /// Procedure names passed to AcessoTabelasIXTEREN. Each one is paired with an object array
        /// whose element order has to match that procedure's parameter order.
        /// </summary>
        private const string PROC_CIP_CONVENIO_CONSULTAR_EMPREGADOR = "JD_SP_CIP_CONSULTA_V5";
        private const string PROC_CIP_CONV_CONSULTA_PAG = "JD_SP_CIP_CONV_CONSULTA_PAG_V2";
        private const string PROC_CIP_CONV_CONSULTA_COD = "JD_SP_CIP_CONV_CONSULTA_COD_V1";
        private const string PROC_CIPIF_CONSULTA = "JD_SP_CIPIF_CONSULTA_V2";
        private const string PROC_CIPIF_CONSULTA_COD = "JD_SP_CIPIF_CONSULTA_COD_V1";
        private const string PROC_CIP_CONV_IF_ALTERAR = "JD_SP_CIP_CONV_IF_ALTERAR_V1";
        private const string PROC_CIP_CONV_ALTERAR = "JD_SP_CIP_CONV_ALTERAR_V1";
        private const string PROC_CIP_CONVENIO_PADRAO_INCLUIR = "JD_SP_CIP_CONVENIO_PADRAO_INCLUIR_V1";
        private const string PROC_CIP_CONVENIO_INCLUIR = "JD_SP_CIP_CONVENIO_INCLUIR_V1";
        private const string PROC_CIP_CONV_EXCLUIR = "JD_SP_CIP_CONV_EXCLUIR_V1";

#region Metodos do Backoffice
        public CipConvenio ConsultarConvenioCIPEmpregador(int pCodigoEmpregador)
		{
            CipConvenio cipConvenio = null;

            // Debug.WriteLine is conditional on the DEBUG symbol, so this trace does not appear in
            // release builds.
            Debug.WriteLine("Assinatura -> PROC_CIP_CONVENIO_CONSULTAR_EMPREGADOR (int)");

            object[] parms = { pCodigoEmpregador };

            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CIP_CONVENIO_CONSULTAR_EMPREGADOR, ref parms);

            // Only the first row is used, even if the procedure returns more than one. Unlike the
            // other lookups, this one does not check Tables.Count first.
            if (dsRetorno.Tables[0].Rows.Count > 0)
            {
                // This mapper reads both the CC* and the CP* columns, so the procedure's row must
                // carry the agreement and its IF standard together.
                cipConvenio = PreencherDataSetCip(dsRetorno.Tables[0].Rows[0]);
            }
            return cipConvenio;
		}

        /// <summary>
		/// Preenche os dados de cip 
		/// </summary>
		/// <param name="dr">Linha a ser preenchida</param>
		/// <returns>Dado de cip preenchida</returns>
		private CipConvenio PreencherDataSetCip(DataRow dr)
		{
            // Convert.ToInt32 on a DBNull id column throws, while Convert.ToString on DBNull gives
            // an empty string. A null text column therefore becomes "" rather than null.
            // NomeConvenio is not read here, unlike in PreencherDataSetCipConv.
            CipConvenio cipConvenio = new CipConvenio();
            CipPadraoIF cipPadraoIf = new CipPadraoIF();

            cipConvenio.IdTabCip = Convert.ToInt32(dr["CCIDCONVCIP"]);
            cipConvenio.IdentcEsp = Convert.ToString(dr["CCIDENTCESP"]);
            cipConvenio.IdentPartAdm = Convert.ToString(dr["CCIDENTPARTADM"]);
            cipConvenio.NumConsigEnte = Convert.ToString(dr["CCNUMCONSIGENTE"]);
            cipConvenio.NumConsigEnteDig = Convert.ToString(dr["CCNUMCONSIGENTEDIG"]);
            cipConvenio.CodOrgao = Convert.ToString(dr["CCCODORGAO"]);
            cipConvenio.CNPJBaseEnte = Convert.ToString(dr["CCCNPJBASEENTE"]); 
            cipPadraoIf.IdTabCipIf = Convert.ToInt32(dr["CPIDIFCIP"]);
            cipPadraoIf.Ispbemissor = Convert.ToString(dr["CPISPBEMISSOR"]);
            cipPadraoIf.Ispbdest = Convert.ToString(dr["CPISPBDEST"]);
            cipPadraoIf.NumCtrlEmis = Convert.ToString(dr["CPNUMCTRLEMIS"]);
            cipPadraoIf.Domsist = Convert.ToString(dr["CPDOMSIST"]);

            // The IF standard is attached as a nested object, so callers get both records from a
            // single query.
            cipConvenio.cipPadrao = cipPadraoIf;
 
            return cipConvenio;
		}

        public CipPadraoIFs ConsutarCipPadraoIf(int pStartRow, int pMaxRows)
        {
            CipPadraoIFs cipPadraoIfs = null;

            Debug.WriteLine("Assinatura -> CipPadraoIFs ConsutarCipPadraoIf (int, int)");

            // The procedure receives "N", the first row and the page size, and a trailing 0. For
            // example, pStartRow 21 and pMaxRows 20 send { "N", 21, 20, 0 }.
            object[] parms = { "N", pStartRow, pMaxRows, 0 };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CIPIF_CONSULTA, ref parms);

            // When there are no rows, the result stays null instead of an empty CipPadraoIFs, so
            // callers must check for null.
            if (dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                cipPadraoIfs = new CipPadraoIFs();

                foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                {
                    cipPadraoIfs.Add(PreencherDataSetCipIf(dr));
                }
            }
            return cipPadraoIfs;
        }

        private CipPadraoIF PreencherDataSetCipIf(DataRow dr)
        {
            CipPadraoIF cipPadraoIf = new CipPadraoIF();
            // These are the same CP* mappings used inside PreencherDataSetCip. Keep both in step
            // if a column changes.
            cipPadraoIf.IdTabCipIf = Convert.ToInt32(dr["CPIDIFCIP"]);
            cipPadraoIf.Ispbemissor = Convert.ToString(dr["CPISPBEMISSOR"]);
            cipPadraoIf.Ispbdest = Convert.ToString(dr["CPISPBDEST"]);
            cipPadraoIf.NumCtrlEmis = Convert.ToString(dr["CPNUMCTRLEMIS"]);
            cipPadraoIf.Domsist = Convert.ToString(dr["CPDOMSIST"]);

            return cipPadraoIf;
        }

        public CipConvenios ConsultarCip_ListaPaginada(int pStartRow, int pMaxRows)
        {
            CipConvenios cipConvenios = null;

            Debug.WriteLine("Assinatura -> CipConvenios ConsultarCip_ListaPaginada (int, int)");
            
            // Uses the same four-argument paging layout as ConsutarCipPadraoIf, but against the
            // agreement listing procedure.
            object[] parms = { "N", pStartRow, pMaxRows, 0 };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CIP_CONV_CONSULTA_PAG, ref parms);

            if (dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                cipConvenios = new CipConvenios();

                foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                {
                    cipConvenios.Add(PreencherDataSetCipConv(dr));
                }
            }

            return cipConvenios;
        }

        /// <summary>
        /// Maps the agreement columns including CCNMCONVCIP, but does not fill cipPadrao, so that
        /// property keeps whatever CipConvenio sets by default.
        /// </summary>
        private CipConvenio PreencherDataSetCipConv(DataRow dr)
        {
            CipConvenio cipConvenio = new CipConvenio();

            cipConvenio.IdTabCip = Convert.ToInt32(dr["CCIDCONVCIP"]);
            cipConvenio.NomeConvenio = Convert.ToString(dr["CCNMCONVCIP"]);
            cipConvenio.IdentcEsp = Convert.ToString(dr["CCIDENTCESP"]);
            cipConvenio.IdentPartAdm = Convert.ToString(dr["CCIDENTPARTADM"]);
            cipConvenio.NumConsigEnte = Convert.ToString(dr["CCNUMCONSIGENTE"]);
            cipConvenio.NumConsigEnteDig = Convert.ToString(dr["CCNUMCONSIGENTEDIG"]);
            cipConvenio.CodOrgao = Convert.ToString(dr["CCCODORGAO"]);
            cipConvenio.CNPJBaseEnte = Convert.ToString(dr["CCCNPJBASEENTE"]);

            return cipConvenio;
        }

        public CipConvenio ConsultarConvenioCIP(int pIdConvCip)
        {
            CipConvenio cipConvenio = null;

            Debug.WriteLine("Assinatura -> PROC_CIP_CONV_CONSULTA_COD (int)");

            object[] parms = { pIdConvCip };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CIP_CONV_CONSULTA_COD, ref parms);
           
            if(dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                // Only the first row is mapped, and the method returns null when nothing matches
                // pIdConvCip.
                cipConvenio = PreencherDataSetCipConv(dsRetorno.Tables[0].Rows[0]);
            }
            return cipConvenio;
        }

        public CipPadraoIF CarregarCipPadraoIf(int pIdConvCipIf)
        {
            CipPadraoIF cipPadraoIf = null;

            Debug.WriteLine("Assinatura -> PROC_CIPIF_CONSULTA_COD (int)");

            object[] parms = { pIdConvCipIf };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CIPIF_CONSULTA_COD, ref parms);

            if (dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                // Returns null when no IF standard exists for pIdConvCipIf.
                cipPadraoIf = PreencherDataSetCipIf(dsRetorno.Tables[0].Rows[0]);
            }
            return cipPadraoIf;
        }

        public void AlterarConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            Debug.WriteLine("Assinatura -> PROC_JD_CIP_CONV_IF_ALTERAR (CipPadraoIF)");

            // The id goes first, followed by the four editable fields. The result of
            // ExecutarRequisicao is discarded, so no check is made on how many rows were affected.
            object[] parms = { cipPadraoIf.IdTabCipIf, cipPadraoIf.Ispbemissor, cipPadraoIf.Ispbdest, cipPadraoIf.NumCtrlEmis, cipPadraoIf.Domsist};
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CIP_CONV_IF_ALTERAR, ref parms);
        }

        /// <summary>
        /// Chama a procedure para alterar o Convênio CIP informado
        /// </summary>
        /// <param name="cipConvenio">Convênio CIP com os dados alterados</param>
        public void AlterarConvenioCIP(CipConvenio cipConvenio)
        {
            Debug.WriteLine("Assinatura -> PROC_JD_CIP_CONV_ALTERAR (CipPadraoIF)");

            // Eight positional values, with the id first. The nested cipPadrao is not sent, so
            // this call does not change the IF standard.
            object[] parms = { cipConvenio.IdTabCip, cipConvenio.NomeConvenio, cipConvenio.IdentcEsp, cipConvenio.IdentPartAdm, cipConvenio.NumConsigEnte, cipConvenio.NumConsigEnteDig, cipConvenio.CodOrgao, cipConvenio.CNPJBaseEnte };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CIP_CONV_ALTERAR, ref parms);
        }

        /// <summary>
        /// Chama a procedure para incluir um novo padrão de IF do convênio CIP
        /// </summary>
        /// <param name="cipPadraoIf">Dados do padrão de IF a ser incluído</param>
        public void IncluirConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            Debug.WriteLine("Assinatura -> PROC_CIP_CONVENIO_PADRAO_INCLUIR (CipPadraoIF)");

            // The same fields as the update but without IdTabCipIf. The object's id is not
            // refreshed after the insert.
            object[] parms = { cipPadraoIf.Ispbemissor, cipPadraoIf.Ispbdest, cipPadraoIf.NumCtrlEmis, cipPadraoIf.Domsist };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CIP_CONVENIO_PADRAO_INCLUIR, ref parms);

        }

        public void IncluirConvenioCIP(CipConvenio cipConvenio)
        {
            Debug.WriteLine("Assinatura -> PROC_CIP_CONV_INCLUIR (CipPadraoIF)");

            // Seven values with no IdTabCip, and the nested cipPadrao is not sent, so the IF
            // standard has to be handled separately.
            object[] parms = { cipConvenio.NomeConvenio, cipConvenio.IdentcEsp, cipConvenio.IdentPartAdm, cipConvenio.NumConsigEnte, cipConvenio.NumConsigEnteDig, cipConvenio.CodOrgao, cipConvenio.CNPJBaseEnte };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CIP_CONVENIO_INCLUIR, ref parms);

        }

        public void ExcluirConvenioCIP(int idTabCip)
        {
            Debug.WriteLine("Assinatura -> PROC_JD_CIP_CONV_EXCLUIR (int)");

            // Only the agreement id is sent. Any effect on related IF standard rows depends on the
            // procedure itself.
            object[] parms = { idTabCip };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CIP_CONV_EXCLUIR, ref parms);
        }

#endregion
	}
}
