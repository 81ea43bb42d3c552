/*
 * Reads and writes cessão records through stored procedures, turning rows into Cessao objects.
 * TiposBack converts in both directions: enums become stored codes when parameter arrays are
 * built, and codes become enums again in PreencherDataSetCessao. Paging uses two calls to the same
 * procedure, one returning a page of rows and one returning only the total count through the ref
 * array. A separate pair of methods stores and reads a single last-closing date.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCessao : DispatcherBaseJD
    {
        private const string PROC_CESSAO_LISTA = "JD_SP_CESSAO_LISTA_V3";
        private const string PROC_CESSAO_LISTA_PAGINADA = "JD_SP_CESSAO_LISTA_PAG_V3";
        private const string PROC_CESSAO_CONSULTA_CODIGO = "JD_SP_CESSAO_CONSULTA_CODIGO_V3";
        private const string PROC_CESSAO_INCLUIR = "JD_SP_CESSAO_INCLUIR_V4";
        private const string PROC_CESSAO_ALTERAR = "JD_SP_CESSAO_ALTERAR_V5";

        private const string PROC_CESSAO_LIQUIDACAO_CONSULTA = "JD_SP_CESSAO_LIQUIDACAO_CONSULTA";
        private const string PROC_CESSAO_LIQUIDACAO_ATUALIZAR = "JD_SP_CESSAO_LIQUIDACAO_ATUALIZAR";

        public Cessao ConsultarCessao(string pNumeroCessao)
        {
            Cessao rstCessao = null;

            object[] parm = { pNumeroCessao };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CESSAO_CONSULTA_CODIGO, ref parm);

            // Returns null when the number matches no row. Only the first row is mapped.
            if (dataResultado.Tables[0].Rows.Count > 0)
            {
                rstCessao = PreencherDataSetCessao(dataResultado.Tables[0].Rows[0]);
            }

            return rstCessao;
        }

        public Cessoes ConsultarListaCessao(TiposBack.TipoLancamentoCessao pTipoLancamentoCessao)
        {
            // Unlike the paginated query, this returns an empty list rather than null when no rows
            // come back.
            Cessoes lstCessoes = new Cessoes();

            object[] parm = { TiposBack.ConverterTipoLancamentoCessao(pTipoLancamentoCessao) };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CESSAO_LISTA, ref parm);

            foreach (DataRow dr in dataResultado.Tables[0].Rows)
            {
                lstCessoes.Add(this.PreencherDataSetCessao(dr));
            }

            return lstCessoes;
        }

        public Cessoes ConsultarListaCessaoPaginada(string pNumeroCessao, string pNomeCessao, TiposBack.TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao, int pStartRow, int pMaxRows)
        {
            Cessoes lstCessoes = null;

            // The first four filters here are the same ones ConsultarListaCessaoQtdPaginada sends,
            // so a page and its count describe the same set. This call passes "N" with the real
            // paging values, while the count call passes "S".
            object[] parm = { pNumeroCessao, pNomeCessao, TiposBack.ConverterTipoLancamentoCessao(pTipoCessao), pDataBaseCessao, "N", pStartRow, pMaxRows, 0 };
            DataSet dataResultado = AcessoTabelasJD.ObterRegistros(PROC_CESSAO_LISTA_PAGINADA, ref parm);
            
            // No table or no row gives null, not an empty Cessoes, so paging callers must check
            // for null.
            if (dataResultado.Tables.Count > 0 && dataResultado.Tables[0].Rows.Count > 0)
            {
                lstCessoes = new Cessoes();
                
                foreach (DataRow dr in dataResultado.Tables[0].Rows)
                {
                    lstCessoes.Add(this.PreencherDataSetCessao(dr));
                }
            }

            return lstCessoes;
        }

        public int ConsultarListaCessaoQtdPaginada(string pNumeroCessao, string pNomeCessao, TiposBack.TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao)
        {
            // Runs the same procedure through ExecutarRequisicao with "S" and zeroed paging
            // values. The total is taken from the last array slot after the call, which is why
            // parm goes by ref and the 0 placeholder must stay last.
            object[] parm = { pNumeroCessao, pNomeCessao, TiposBack.ConverterTipoLancamentoCessao(pTipoCessao), pDataBaseCessao, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_LISTA_PAGINADA, ref parm);

            // If the call writes 42 into the final slot, the method returns 42. If the slot is
            // left untouched, it still holds the placeholder and the result is 0. A DBNull there
            // makes Convert.ToInt32 throw.
            return Convert.ToInt32(parm[parm.Length - 1]);
        }

        public void IncluirCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TiposBack.TipoCessao pTipoCessao,
            TiposBack.TipoLancamentoCessao pTipoLancamentoCessao, DateTime pDataCessao, double pValorCessao, double pTaxaCessao,
            TiposBack.TipoSistemaExternoCessao pTipoSistemaExterno, TiposBack.TipoLayoutCapturaAquisicao pTipoLayout, int? pCodMod = null)
        {
            // A missing pCodMod is sent as DBNull.Value, so the procedure receives a database NULL
            // rather than a C# null inside the array.
            object mParCodMod = DBNull.Value;
            if (pCodMod != null && pCodMod != null)
            {
                mParCodMod = pCodMod;
            }

            // Eleven positional values, with every enum converted by TiposBack. AlterarCessao
            // builds an identical array, so a change to the order here has to be made there too.
            object[] parm = { pNumeroCessao, pCodigoFIDC, pNomeCessao, TiposBack.ConverterTipoCessao(pTipoCessao),
                              TiposBack.ConverterTipoLancamentoCessao(pTipoLancamentoCessao), pDataCessao, pValorCessao, pTaxaCessao,
                              TiposBack.ConverterTipoSistemaExternoCessao(pTipoSistemaExterno), TiposBack.ConverterTipoLayoutCapturaAquisicao(pTipoLayout), mParCodMod};
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_INCLUIR, ref parm);
        }

        public void AlterarCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TiposBack.TipoCessao pTipoCessao,
            TiposBack.TipoLancamentoCessao pTipoLancamentoCessao, DateTime pDataCessao, double pValorCessao, double pTaxaCessao,
            TiposBack.TipoSistemaExternoCessao pTipoSistemaExterno, TiposBack.TipoLayoutCapturaAquisicao pTipoLayout, int? pCodMod = null)
        {
            object mParCodMod = DBNull.Value;
            if (pCodMod != null && pCodMod != null)
            {
                mParCodMod = pCodMod;
            }
            
            // Same eleven values in the same order as IncluirCessao, sent to the alter procedure
            // instead.
            object[] parm = { pNumeroCessao, pCodigoFIDC, pNomeCessao, TiposBack.ConverterTipoCessao(pTipoCessao),
                              TiposBack.ConverterTipoLancamentoCessao(pTipoLancamentoCessao), pDataCessao, pValorCessao, pTaxaCessao,
                              TiposBack.ConverterTipoSistemaExternoCessao(pTipoSistemaExterno), TiposBack.ConverterTipoLayoutCapturaAquisicao(pTipoLayout), mParCodMod};
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_ALTERAR, ref parm);
        }

        #region auxiliares
        private Cessao PreencherDataSetCessao(DataRow dr)
        {
            Cessao rstCessao = new Cessao();

            rstCessao.NumeroCessao = Convert.ToString(dr["CSNRCESS"]);
            rstCessao.CodigoFIDC = Convert.ToInt32(dr["CSCODFIDC"]);
            rstCessao.NomeCessao = Convert.ToString(dr["CSNOMECESS"]);
            rstCessao.TipoDeCessao = TiposBack.ConverterTipoCessao(Convert.ToString(dr["CSTPCESS"]));
            rstCessao.TipoLancamentoCessao = TiposBack.ConverterTipoLancamentoCessao(Convert.ToString(dr["CSTPLNC"]));
            rstCessao.DataCessao = Convert.ToDateTime(dr["CSDTCESS"]);
            rstCessao.ValorCessao = Convert.ToDouble(dr["CSVLRCESS"]);
            rstCessao.TaxaCessao = Convert.ToDouble(dr["CSTXCESS"]);
            rstCessao.SistemaExternoCessao = TiposBack.ConverterTipoSistemaExternoCessao(Convert.ToInt32(dr["CSSISTEXT"]));
            rstCessao.LayoutCapturaAquisicao = TiposBack.ConverterTipoLayoutCapturaAquisicao(Convert.ToString(dr["CSLAYOUTCAPT"]));
            // CSCODMD is the only column checked for NULL. When it is NULL, CodigoModalidade keeps
            // whatever default Cessao gives it.
            if (dr["CSCODMD"] != DBNull.Value)
            {
                rstCessao.CodigoModalidade = Convert.ToInt32(dr["CSCODMD"]);
            }

            return rstCessao;
        }

        public void AtualizarDataUltimaLiquidacao(DateTime pDataFechamento)
        {
            object[] parm = { pDataFechamento };
            // Stores the closing date that ConsultarDataUltimaLiquidacao later reads.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_LIQUIDACAO_ATUALIZAR, ref parm);
        }

        public DateTime ConsultarDataUltimaLiquidacao()
        {
            // The procedure takes no arguments, so an empty array is passed.
            object[] parm = { };
            DataSet dsConsulta = AcessoTabelasJD.ObterRegistros(PROC_CESSAO_LIQUIDACAO_CONSULTA, ref parm);
            // When no row exists, DateTime.MinValue is returned. Callers can compare against it to
            // tell that no closing date has been stored.
            DateTime mData = DateTime.MinValue;

            if (dsConsulta.Tables[0].Rows.Count > 0)
            {
                mData = Convert.ToDateTime(dsConsulta.Tables[0].Rows[0]["CLDTULTFECH"]);
            }

            return mData;
        }
        #endregion
    }
}
