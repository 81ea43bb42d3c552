/*
 * Reads and writes cession records through stored procedures, and every call passes a positional
 * object array whose order must match the procedure's parameters. The query methods turn rows of
 * the first result table into Cessao objects through PreencherDataSetCessao, so all listings share
 * one column mapping. The paged listing and its count call the same procedure and differ by an "N"
 * or "S" flag. The count is read back from the last array slot after execution. The
 * liquidation-date and remittance methods pass their arguments straight through and return the raw
 * result or nothing.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherCessao : DispatcherBaseJD
    {
        #region "PROCEDURES"

        /// <summary>
        /// Both this listing and the paged listing below feed their rows to the same mapper, so
        /// both procedures must return every column that PreencherDataSetCessao reads without a
        /// presence check.
        /// </summary>
        private const string PROC_CESSAO_LISTA = "JD_SP_CESSAO_LISTA_V3";
        private const string PROC_CESSAO_LISTA_PAGINADA = "JD_SP_CESSAO_LISTA_PAG_V3";
        private const string PROC_CESSAO_CONSULTA_CODIGO = "JD_SP_CESSAO_CONSULTA_CODIGO_V4";
        private const string PROC_CESSAO_INCLUIR = "JD_SP_CESSAO_INCLUIR_V5";
        private const string PROC_CESSAO_ALTERAR = "JD_SP_CESSAO_ALTERAR_V6";
        private const string PROC_CESSAO_LIQUIDACAO_CONSULTA = "JD_SP_CESSAO_LIQUIDACAO_CONSULTA";
        private const string PROC_CESSAO_LIQUIDACAO_ATUALIZAR = "JD_SP_CESSAO_LIQUIDACAO_ATUALIZAR";
        private const string PROC_CESSAO_REMESSA_CONSULTA = "IXTEREN_SP_CESSAO_CONSULTAR_OPERACOES_REMESSA_V5";
        private const string PROC_CESSAO_INCLUIR_LIQ = "JD_SP_CESSAO_LIQUIDACAO_INCLUIR_V3";

        #endregion

        /// <summary>
        /// Returns null when the procedure gives no row, and maps only the first row when there are
        /// several. It assumes at least one result table, because Tables[0] is read without
        /// checking the table count.
        /// </summary>
        public Cessao ConsultarCessao(string pNumeroCessao)
        {
            Cessao vCessao = null;
            object[] vParametros = { pNumeroCessao };
            DataSet vDataSet = AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_CONSULTA_CODIGO, ref vParametros);

            if (vDataSet.Tables[0].Rows.Count > 0)
            {
                vCessao = PreencherDataSetCessao(vDataSet.Tables[0].Rows[0]);
            }
            return vCessao;
        }

        /// <summary>
        /// Returns an empty Cessoes rather than null when nothing matches. TiposBack converts the
        /// enum to the procedure's code before it is sent.
        /// </summary>
        public Cessoes ConsultarListaCessao(TiposBack.TipoLancamentoCessao pTipoLancamentoCessao)
        {
            Cessoes vCessoes = new Cessoes();

            object[] vParametros = { TiposBack.ConverterTipoLancamentoCessao(pTipoLancamentoCessao) };

            foreach (DataRow dr in AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_LISTA, ref vParametros).Tables[0].Rows)
            {
                vCessoes.Add(PreencherDataSetCessao(dr));
            }
            return vCessoes;
        }

        /// <summary>
        /// Returns null, not an empty collection, when there is no result table or the first table
        /// has no rows, so callers must check for null before iterating.
        /// </summary>
        public Cessoes ConsultarListaCessaoPaginada(string pNumeroCessao, string pNomeCessao, TiposBack.TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao, int pStartRow, int pMaxRows)
        {
            Cessoes vCessoes = null;
            // The fifth slot "N" goes with this row-fetching call, while the count method sends
            // "S". pStartRow and pMaxRows follow, and the trailing 0 fills the last slot, which
            // the count variant reads back.
            object[] vParametros = { pNumeroCessao, pNomeCessao, TiposBack.ConverterTipoLancamentoCessao(pTipoCessao), pDataBaseCessao, "N", pStartRow, pMaxRows, 0};
            DataSet vDataSet = AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_LISTA_PAGINADA, ref vParametros);

            if (vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
            {
                vCessoes = new Cessoes();

                foreach (DataRow dr in vDataSet.Tables[0].Rows)
                {
                    vCessoes.Add(PreencherDataSetCessao(dr));
                }
            }

            return vCessoes;
        }

        /// <summary>
        /// Uses the same procedure and filters as the paged listing, but sends the flag "S" and
        /// zero paging values, and runs without reading any rows.
        /// </summary>
        public int ConsultarListaCessaoQtdPaginada(string pNumeroCessao, string pNomeCessao, TiposBack.TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao)
        {
            object[] vParametros = { pNumeroCessao, pNomeCessao, TiposBack.ConverterTipoLancamentoCessao(pTipoCessao), pDataBaseCessao, "S", 0, 0, 0 };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_LISTA_PAGINADA, ref vParametros);

            // The total is taken from the last array slot after execution, which relies on the ref
            // array being updated with output values. With eight elements that is index 7, so a
            // written value of 42 returns 42. If nothing is written back, the initial 0 is
            // returned.
            return Convert.ToInt32(vParametros[(vParametros.Length - 1)]);
        }

        public void IncluirCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TiposBack.TipoCessao pTipoCessao, TiposBack.TipoLancamentoCessao pTipoLancamentoCessao, DateTime pDataCessao, double pValorCessao, double pTaxaCessao, TiposBack.TipoSistemaExternoCessao pTipoSistemaExterno, TiposBack.TipoLayoutCapturaAquisicao pTipoLayout, int? pCodMod, int pCodigoProduto, string pCodigoPromotora, int pCodigoEmpregador, string pCodigoLoja, string pCodigoOrgao)
        {
            // When pCodMod has no value, DBNull.Value is sent, so the procedure receives a
            // database null rather than 0.
            object vCodMod = System.DBNull.Value;

            if (pCodMod.HasValue && pCodMod.HasValue)
            {
                vCodMod = pCodMod.Value;
            }

            // The sixteen values must stay in the procedure's parameter order. AlterarCessao
            // builds an identical layout for its own procedure, so a change here has to be
            // mirrored there.
            object[] vParametros = {pNumeroCessao, pCodigoFIDC, pNomeCessao, TiposBack.ConverterTipoCessao(pTipoCessao), 
                                    TiposBack.ConverterTipoLancamentoCessao(pTipoLancamentoCessao), pDataCessao, pValorCessao, 
                                    pTaxaCessao, TiposBack.ConverterTipoSistemaExternoCessao(pTipoSistemaExterno), 
                                    TiposBack.ConverterTipoLayoutCapturaAquisicao(pTipoLayout), vCodMod, 
                                    pCodigoProduto, pCodigoPromotora, pCodigoEmpregador, pCodigoLoja, pCodigoOrgao};
            // The array returned by TratarValoresNulos replaces the one built above, and that
            // returned array is what the procedure receives.
            vParametros = TratarValoresNulos(vParametros);

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_INCLUIR, ref vParametros);
        }

        /// <summary>
        /// Uses the same sixteen-value layout and DBNull handling for pCodMod as IncluirCessao,
        /// sent to the alteration procedure instead.
        /// </summary>
        public void AlterarCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TiposBack.TipoCessao pTipoCessao, TiposBack.TipoLancamentoCessao pTipoLancamentoCessao, DateTime pDataCessao, double pValorCessao, double pTaxaCessao, TiposBack.TipoSistemaExternoCessao pTipoSistemaExterno, TiposBack.TipoLayoutCapturaAquisicao pTipoLayout, int? pCodMod, int pCodigoProduto, string pCodigoPromotora, int pCodigoEmpregador, string pCodigoLoja, string pCodigoOrgao)
        {
            object vCodMod = System.DBNull.Value;

            if (pCodMod.HasValue && pCodMod.HasValue)
            {
                vCodMod = pCodMod.Value;
            }

            object[] vParametros = {pNumeroCessao, pCodigoFIDC, pNomeCessao, TiposBack.ConverterTipoCessao(pTipoCessao), 
                                    TiposBack.ConverterTipoLancamentoCessao(pTipoLancamentoCessao), pDataCessao, pValorCessao, 
                                    pTaxaCessao, TiposBack.ConverterTipoSistemaExternoCessao(pTipoSistemaExterno), 
                                    TiposBack.ConverterTipoLayoutCapturaAquisicao(pTipoLayout), vCodMod, 
                                    pCodigoProduto, pCodigoPromotora, pCodigoEmpregador, pCodigoLoja, pCodigoOrgao};
            vParametros = TratarValoresNulos(vParametros);

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_ALTERAR, ref vParametros);
        }

        /// <summary>
        /// The first ten columns are read directly, so a missing column raises, and a database null
        /// in a numeric or date column makes Convert throw. The six later codes are read only when
        /// ExisteCampo finds the column and otherwise default to 0 or an empty string, so rows from
        /// procedures without those columns still map.
        /// </summary>
        private Cessao PreencherDataSetCessao(DataRow dr)
        {
            return new Cessao
            {
                NumeroCessao = Convert.ToString(dr["CSNRCESS"]),
                CodigoFIDC = Convert.ToInt32(dr["CSCODFIDC"]),
                NomeCessao = Convert.ToString(dr["CSNOMECESS"]),
                TipoDeCessao = TiposBack.ConverterTipoCessao(Convert.ToString(dr["CSTPCESS"])),
                TipoLancamentoCessao = TiposBack.ConverterTipoLancamentoCessao(Convert.ToString(dr["CSTPLNC"])),
                DataCessao = Convert.ToDateTime(dr["CSDTCESS"]),
                ValorCessao = Convert.ToDouble(dr["CSVLRCESS"]),
                TaxaCessao = Convert.ToDouble(dr["CSTXCESS"]),
                SistemaExternoCessao = TiposBack.ConverterTipoSistemaExternoCessao(Convert.ToInt32(dr["CSSISTEXT"])),
                LayoutCapturaAquisicao = TiposBack.ConverterTipoLayoutCapturaAquisicao(Convert.ToString(dr["CSLAYOUTCAPT"])),
                CodigoModalidade = dr.ExisteCampo("CSCODMD") ? dr.FieldToInt("CSCODMD") : 0, 
                CodigoProduto = dr.ExisteCampo("CSCODPROD") ? dr.FieldToInt("CSCODPROD") : 0, 
                CodigoPromotora = dr.ExisteCampo("CSCODPROM") ? dr.FieldToString("CSCODPROM") : string.Empty, 
                CodigoEmpregador = dr.ExisteCampo("CSCODEMPR") ? dr.FieldToInt("CSCODEMPR") : 0, 
                CodigoLoja = dr.ExisteCampo("CSCODLOJA") ? dr.FieldToString("CSCODLOJA") : string.Empty, 
                CodigoOrgao= dr.ExisteCampo("CSCODORGAO") ? dr.FieldToString("CSCODORGAO") : string.Empty                
            };
        }


        /// <summary>
        /// Sends only the closing date to the liquidation-update procedure, and nothing is read
        /// back.
        /// </summary>
        public void AtualizarDataUltimaLiquidacao(DateTime pDataFechamento)
        {
            object[] vParametros = {pDataFechamento};
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_LIQUIDACAO_ATUALIZAR, ref vParametros);
        }

        public DateTime ConsultarDataUltimaLiquidacao()
        {
            object[] vParametros = {};
            DataSet vDataSet = AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_LIQUIDACAO_CONSULTA, ref vParametros);
            // DateTime.MinValue stays as the result when the procedure returns no row, so callers
            // can tell that no liquidation date was found.
            DateTime vUltimaLiquidacao = DateTime.MinValue;

            if (vDataSet.Tables[0].Rows.Count > 0)
            {
                vUltimaLiquidacao = Convert.ToDateTime(vDataSet.Tables[0].Rows[0]["CLDTULTFECH"]);
            }
            return vUltimaLiquidacao;
        }

        /// <summary>
        /// Returns the DataSet unmapped, and callers read its columns themselves. This remittance
        /// query also takes an external-system code, which the other dispatchers' remittance
        /// queries do not send.
        /// </summary>
        public DataSet ConsultarOperacoesRemessa( string pNumeroCessao, int pIDServico, int pCdSistExt)
        {
            object[] vParametros = { pNumeroCessao, pIDServico, pCdSistExt };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_REMESSA_CONSULTA, ref vParametros);
        }

        public void IncluirOperacaoCessaoRemessa(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // DateTime.Now is the local time at the moment of the call. It sits fifth, between the
            // sequence number and the converted status, and that position must match the
            // procedure's parameters.
            object[] vParametros = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_INCLUIR_LIQ, ref vParametros);
        }
    }
}
