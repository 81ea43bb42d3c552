/*
 * Maps stored-procedure rows into CipConvenio and CipPadraoIF objects, and sends their fields back
 * for insert, update and delete. Every call builds a positional object array and hands it to
 * AcessoTabelasJD: ObterRegistros for reads and ExecutarRequisicao for writes. Reads convert only
 * the first table of the returned DataSet, through private Preencher helpers that pick columns by
 * name. The class keeps no state beyond the procedure names, so its methods can be called in any
 * order.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCIP : DispatcherBaseJD
    {
        /// <summary>
        /// Each name is passed as a string to AcessoTabelasJD. Pointing a constant at another
        /// procedure only works if that procedure takes the same positional arguments the matching
        /// method builds.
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

        public CipConvenio ConsultarConvenioCIPEmpregador(int pCodigoEmpregador)
        {
            CipConvenio rstCipConvenio = null;

            object[] parm = { pCodigoEmpregador };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CIP_CONVENIO_CONSULTAR_EMPREGADOR, ref parm);
            
            // Returns null when the procedure yields no rows. When it yields several, only the
            // first is used.
            if (dataResultado.Tables[0].Rows.Count > 0)
            {
                // PreencherDataSetCip reads both the CC and the CP columns from this one row, so
                // the result must carry both column sets. A missing column name makes the DataRow
                // indexer throw ArgumentException.
                rstCipConvenio = PreencherDataSetCip(dataResultado.Tables[0].Rows[0]);
            }
            
            return rstCipConvenio;
        }

        #region auxiliares
        /// <summary>
        /// Builds a CipConvenio together with its nested IF from a single row. NomeConvenio is not
        /// read here, so it keeps its default. Convert.ToInt32 throws InvalidCastException on a
        /// DBNull id, while Convert.ToString turns DBNull into an empty string.
        /// </summary>
        private CipConvenio PreencherDataSetCip(DataRow dr)
        {
            CipConvenio rstCipConvenio = new CipConvenio();
            CipPadraoIF rstCipIf = new CipPadraoIF();

            rstCipConvenio.IdTabCip = Convert.ToInt32(dr["CCIDCONVCIP"]);
            rstCipConvenio.IdentcEsp = Convert.ToString(dr["CCIDENTCESP"]);
            rstCipConvenio.IdentPartAdm = Convert.ToString(dr["CCIDENTPARTADM"]);
            rstCipConvenio.NumConsigEnte = Convert.ToString(dr["CCNUMCONSIGENTE"]);
            rstCipConvenio.NumConsigEnteDig = Convert.ToString(dr["CCNUMCONSIGENTEDIG"]);
            rstCipConvenio.CodOrgao = Convert.ToString(dr["CCCODORGAO"]);
            rstCipConvenio.CNPJBaseEnte = Convert.ToString(dr["CCCNPJBASEENTE"]);

            rstCipIf.IdTabCipIf = Convert.ToInt32(dr["CPIDIFCIP"]);
            rstCipIf.Ispbemissor = Convert.ToString(dr["CPISPBEMISSOR"]);
            rstCipIf.Ispbdest = Convert.ToString(dr["CPISPBDEST"]);
            rstCipIf.NumCtrlEmis = Convert.ToString(dr["CPNUMCTRLEMIS"]);
            rstCipIf.Domsist = Convert.ToString(dr["CPDOMSIST"]);

            // Attaching the IF object is what sets this mapper apart from PreencherDataSetCipConv,
            // which never sets cipPadrao.
            rstCipConvenio.cipPadrao = rstCipIf;

            return rstCipConvenio;
        }

        public CipPadraoIFs ConsutarCipPadraoIf(int pStartRow, int pMaxRows)
        {
            CipPadraoIFs rstCipIfs = null;

            // Same argument shape as the paginated cessão query: an "N" flag, the start row, the
            // page size and a trailing 0 slot.
            object[] parm = { "N", pStartRow, pMaxRows, 0 };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CIPIF_CONSULTA, ref parm);

            // Returns null rather than an empty CipPadraoIFs when there is no table or no row, so
            // callers must check for null before iterating.
            if (dataResultado.Tables.Count > 0 && dataResultado.Tables[0].Rows.Count > 0)
            {
                rstCipIfs = new CipPadraoIFs();

                foreach (DataRow dr in dataResultado.Tables[0].Rows)
                {
                    rstCipIfs.Add(this.PreencherDataSetCipIf(dr));
                }
            }

            return rstCipIfs;
        }

        /// <summary>
        /// Reads the five CP columns. Both the paged IF list and CarregarCipPadraoIf use this
        /// mapper, so a renamed column in either procedure's result breaks that caller.
        /// </summary>
        private CipPadraoIF PreencherDataSetCipIf(DataRow dr)
        {
            CipPadraoIF rstCipIf = new CipPadraoIF();
            rstCipIf.IdTabCipIf = Convert.ToInt32(dr["CPIDIFCIP"]);
            rstCipIf.Ispbemissor = Convert.ToString(dr["CPISPBEMISSOR"]);
            rstCipIf.Ispbdest = Convert.ToString(dr["CPISPBDEST"]);
            rstCipIf.NumCtrlEmis = Convert.ToString(dr["CPNUMCTRLEMIS"]);
            rstCipIf.Domsist = Convert.ToString(dr["CPDOMSIST"]);

            return rstCipIf;
        }

        public CipConvenios ConsultarCip_ListaPaginada(int pStartRow, int pMaxRows)
        {
            CipConvenios rstCipConvenios = null;

            object[] parm = { "N", pStartRow, pMaxRows, 0 };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CIP_CONV_CONSULTA_PAG, ref parm);

            // As in ConsutarCipPadraoIf, an empty page gives null, not an empty CipConvenios.
            if (dataResultado.Tables.Count > 0 && dataResultado.Tables[0].Rows.Count > 0)
            {
                rstCipConvenios = new CipConvenios();

                foreach (DataRow dr in dataResultado.Tables[0].Rows)
                {
                    rstCipConvenios.Add(this.PreencherDataSetCipConv(dr));
                }
            }

            return rstCipConvenios;
        }

        /// <summary>
        /// Unlike PreencherDataSetCip, this maps NomeConvenio from CCNMCONVCIP and never sets
        /// cipPadrao, so objects from the list and id lookups carry no nested IF from this code.
        /// </summary>
        private CipConvenio PreencherDataSetCipConv(DataRow dr)
        {
            CipConvenio rstCipConvenio = new CipConvenio();
            rstCipConvenio.IdTabCip = Convert.ToInt32(dr["CCIDCONVCIP"]);
            rstCipConvenio.NomeConvenio = Convert.ToString(dr["CCNMCONVCIP"]);
            rstCipConvenio.IdentcEsp = Convert.ToString(dr["CCIDENTCESP"]);
            rstCipConvenio.IdentPartAdm = Convert.ToString(dr["CCIDENTPARTADM"]);
            rstCipConvenio.NumConsigEnte = Convert.ToString(dr["CCNUMCONSIGENTE"]);
            rstCipConvenio.NumConsigEnteDig = Convert.ToString(dr["CCNUMCONSIGENTEDIG"]);
            rstCipConvenio.CodOrgao = Convert.ToString(dr["CCCODORGAO"]);
            rstCipConvenio.CNPJBaseEnte = Convert.ToString(dr["CCCNPJBASEENTE"]);

            return rstCipConvenio;
        }

        /// <summary>
        /// Looks up one convênio by its id. It returns null when nothing matches and maps only the
        /// first row otherwise.
        /// </summary>
        public CipConvenio ConsultarConvenioCIP(int pIdConvCip)
        {
            CipConvenio rstCipConvenio = null;

            object[] parm = { pIdConvCip };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CIP_CONV_CONSULTA_COD, ref parm);

            if (dataResultado.Tables.Count > 0 && dataResultado.Tables[0].Rows.Count > 0)
            {
                rstCipConvenio = PreencherDataSetCipConv(dataResultado.Tables[0].Rows[0]);
            }

            return rstCipConvenio;
        }

        /// <summary>
        /// Same null-on-miss rule for a single IF record, keyed by its own id.
        /// </summary>
        public CipPadraoIF CarregarCipPadraoIf(int pIdConvCipIf)
        {
            CipPadraoIF objCipPadraoIf = null;

            object[] parm = { pIdConvCipIf };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CIPIF_CONSULTA_COD, ref parm);

            if (dataResultado.Tables.Count > 0 && dataResultado.Tables[0].Rows.Count > 0)
            {
                objCipPadraoIf = PreencherDataSetCipIf(dataResultado.Tables[0].Rows[0]);
            }

            return objCipPadraoIf;
        }

        public void AlterarConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            // The id leads, followed by the four fields in the order the mapper reads them. Values
            // bind by position only, so reordering the array changes which value lands in which
            // procedure parameter.
            object[] parm = { cipPadraoIf.IdTabCipIf, cipPadraoIf.Ispbemissor, cipPadraoIf.Ispbdest, cipPadraoIf.NumCtrlEmis,
                              cipPadraoIf.Domsist };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CIP_CONV_IF_ALTERAR, ref parm);
        }

        public void AlterarConvenioCIP(CipConvenio cipConvenio)
        {
            // Id first, then the name, then the remaining fields in the same order
            // PreencherDataSetCipConv reads them.
            object[] parm = { cipConvenio.IdTabCip, cipConvenio.NomeConvenio, cipConvenio.IdentcEsp, cipConvenio.IdentPartAdm,
                              cipConvenio.NumConsigEnte, cipConvenio.NumConsigEnteDig, cipConvenio.CodOrgao, cipConvenio.CNPJBaseEnte };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CIP_CONV_ALTERAR, ref parm);
        }

        public void IncluirConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            // Sends the four fields without IdTabCipIf. Nothing is read back from parm, so the
            // caller does not learn the id of the new record.
            object[] parm = { cipPadraoIf.Ispbemissor, cipPadraoIf.Ispbdest, cipPadraoIf.NumCtrlEmis,
                              cipPadraoIf.Domsist };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CIP_CONVENIO_PADRAO_INCLUIR, ref parm);
        }

        public void IncluirConvenioCIP(CipConvenio cipConvenio)
        {
            // Like the IF insert: no id, and the name comes first, matching the order used by
            // AlterarConvenioCIP after its id.
            object[] parm = { cipConvenio.NomeConvenio, cipConvenio.IdentcEsp, cipConvenio.IdentPartAdm, cipConvenio.NumConsigEnte,
                              cipConvenio.NumConsigEnteDig, cipConvenio.CodOrgao, cipConvenio.CNPJBaseEnte };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CIP_CONVENIO_INCLUIR, ref parm);
        }

        public void ExcluirConvenioCIP(int idTabCip)
        {
            object[] parm = { idTabCip };
            // Deletes by id alone. The int returned by ExecutarRequisicao is discarded, so this
            // method reports nothing about how many records were affected.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CIP_CONV_EXCLUIR, ref parm);
        }
        #endregion
    }
}
