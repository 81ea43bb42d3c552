/*
 * Business layer for cessões: lookup by number or by TipoLancamentoCessao, a paged search with a
 * separate count query, insert and update, the last-liquidation date, and remessa operations.
 * Every method creates its own DispatcherCessao and forwards its arguments unchanged, so no state
 * or transaction spans calls. The paged search and its count take the same four filters, and only
 * identical values make the total match the pages.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoCessao
    {
        public Cessao ConsultarCessao(string pNumeroCessao)
        {
            return new DispatcherCessao().ConsultarCessao(pNumeroCessao);
        }

        public Cessoes ConsultarListaCessao(TipoLancamentoCessao pTipoLancamentoCessao)
        {
            return new DispatcherCessao().ConsultarListaCessao(pTipoLancamentoCessao);
        }

        /// <summary>
        /// pStartRow and pMaxRows only bound the page. The number, name, type and base-date filters
        /// are passed through as given.
        /// </summary>
        public Cessoes ConsultarListaCessaoPaginada(string pNumeroCessao, string pNomeCessao, TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao, int pStartRow, int pMaxRows)
        {
            return new DispatcherCessao().ConsultarListaCessaoPaginada(pNumeroCessao, pNomeCessao, pTipoCessao, pDataBaseCessao, pStartRow,pMaxRows);
        }

        public int ConsultarListaCessaoQtdPaginada(string pNumeroCessao, string pNomeCessao, TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao)
        {
            return new DispatcherCessao().ConsultarListaCessaoQtdPaginada(pNumeroCessao, pNomeCessao, pTipoCessao, pDataBaseCessao);
        }

        /// <summary>
        /// pCodMod is nullable and forwarded as is, so null reaches the dispatcher.
        /// pCodigoPromotora is a string here, while BoArquivos takes it as an int.
        /// </summary>
        public void IncluirCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TipoCessao pTipoCessao, TipoLancamentoCessao pTipoLancamentoCessao, DateTime pDataCessao, 
                                  double pValorCessao, double pTaxaCessao, 
                                  TipoSistemaExternoCessao pTipoSistemaExterno, TipoLayoutCapturaAquisicao pTipoLayout,
                                  Int32? pCodMod, int pCodigoProduto, string pCodigoPromotora, int pCodigoEmpregador, string pCodigoLoja, string pCodigoOrgao)
        {
            new DispatcherCessao().IncluirCessao(pNumeroCessao, pCodigoFIDC, pNomeCessao, pTipoCessao, pTipoLancamentoCessao, pDataCessao, pValorCessao, pTaxaCessao, pTipoSistemaExterno, pTipoLayout, pCodMod, pCodigoProduto, pCodigoPromotora, pCodigoEmpregador, pCodigoLoja, pCodigoOrgao);
        }

        /// <summary>
        /// Takes the same sixteen parameters as IncluirCessao, in the same order, and forwards them
        /// to the dispatcher's update.
        /// </summary>
        public void AlterarCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TipoCessao pTipoCessao, TipoLancamentoCessao pTipoLancamentoCessao, DateTime pDataCessao, double pValorCessao, double pTaxaCessao,
                                  TipoSistemaExternoCessao pTipoSistemaExterno, TipoLayoutCapturaAquisicao pTipoLayout, Int32? pCodMod,
                                  int pCodigoProduto, string pCodigoPromotora, int pCodigoEmpregador, string pCodigoLoja, string pCodigoOrgao)

        {
            new DispatcherCessao().AlterarCessao(pNumeroCessao, pCodigoFIDC, pNomeCessao, pTipoCessao, pTipoLancamentoCessao, pDataCessao, pValorCessao, pTaxaCessao, pTipoSistemaExterno, pTipoLayout, pCodMod, pCodigoProduto, pCodigoPromotora, pCodigoEmpregador, pCodigoLoja, pCodigoOrgao);
        }
        
        /// <summary>
        /// Passes the closing date to the dispatcher. ConsultarDataUltimaLiquidacao reads the
        /// stored date back through a separate dispatcher instance.
        /// </summary>
        public void AtualizarDataUltimaLiquidacao(DateTime pDataFechamento)
        {
            new DispatcherCessao().AtualizarDataUltimaLiquidacao(pDataFechamento);
        }

        public DateTime ConsultarDataUltimaLiquidacao()
        {
            return new DispatcherCessao().ConsultarDataUltimaLiquidacao();
        }

        /// <summary>
        /// Returns the dispatcher's DataSet for the cessão, service ID and pCdSistExt without
        /// inspecting its tables.
        /// </summary>
        public DataSet ConsultarOperacoesRemessa(String pNumeroCessao, int pIDServico, int pCdSistExt)
        {
            return new DispatcherCessao().ConsultarOperacoesRemessa(pNumeroCessao, pIDServico, pCdSistExt);
        }

        /// <summary>
        /// Forwards to the dispatcher's IncluirOperacaoCessaoRemessa, recording the status, unique
        /// ID and message for one operation sequence.
        /// </summary>
        public void IncluirOperacaoCessao(Int32 pIdServico, String pNumeroCessao, String pNumeroOperacao, Int32 pNumeroSequencial, StatusProcessamento pStatusProcessamento, String pIDUnico, String pMensagem)
        {
            new DispatcherCessao().IncluirOperacaoCessaoRemessa(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }
    }
}
