/*
 * Runs a set of remittance, liquidation and status procedures that mirrors DispatcherCessaoMCC,
 * with versioned procedure names for several of them. Queries return the unmapped DataSet. The
 * writes build positional arrays into which they insert DateTime.Now and the status code converted
 * by TiposBack.ConverterStatusProcessamento.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherCessaoVortX : DispatcherBaseJD
    {
        #region Constantes
        private const string PROC_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA = "JD_SP_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA_V3";
        private const string PROC_CESSAO_VORTX_CONSULTAR_OPERACAO_LIQUIDACAO = "JD_SP_CESSAO_VORTX_OPERACAO_LIQUIDACAO_V4";

        private const string PROC_CESSAO_VORTX_INCLUIR = "JD_SP_CESSAO_VORTX_INCLUIR";
        private const string PROC_CESSAO_VORTX_ATUALIZAR_STATUS = "JD_SP_CESSAO_VORTX_ATUALIZAR_STATUS";
        private const string PROC_CESSAO_VORTX_LIQUIDACAO_INCLUIR = "JD_SP_CESSAO_VORTX_LIQUIDACAO_INCLUIR_V2";
        private const string PROC_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS = "JD_SP_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS";
        #endregion Constantes

        /// <summary>
        /// Sends only the cession number and service ID, with no external-system code, unlike
        /// ConsultarOperacoesRemessa in DispatcherCessao.
        /// </summary>
        public DataSet ConsultarOperacoesRemessaVortX(string pNumeroCessao, int pIDServico)
        {
            object[] vParametros = { pNumeroCessao, pIDServico };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA, ref vParametros);
        }

        /// <summary>
        /// The dates are passed unchanged, so a start date later than the end date is not rejected
        /// here.
        /// </summary>
        public DataSet ConsultarOperacaoLiquidacaoVortX(DateTime pDataInicial, DateTime pDataFinal)
        {
            object[] vParametros = { pDataInicial, pDataFinal };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_VORTX_CONSULTAR_OPERACAO_LIQUIDACAO, ref vParametros);
        }

        public void IncluirOperacaoCessaoVortX(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // Eight values in order: service, cession, operation, sequence, DateTime.Now at call
            // time, converted status, unique ID and message.
            object[] vParametros = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_VORTX_INCLUIR, ref vParametros);
        }

        /// <summary>
        /// The timestamp comes last here, unlike in the include call, where it comes before the
        /// status. Keep the order matched to this procedure.
        /// </summary>
        public void AtualizarStatusCessaoVortX(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            object[] vParametros = { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_VORTX_ATUALIZAR_STATUS, ref vParametros);
        }

        public void IncluirLiquidacaoCessaoVortX(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroParcela, int pNumeroControle, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // The installment and control numbers follow the operation number, which pushes the
            // timestamp to seventh of ten values.
            object[] vParametros = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_VORTX_LIQUIDACAO_INCLUIR, ref vParametros);
        }

        public void AtualizarStatusLiquidacaoCessaoVortX(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            // Uses the same five-value order as AtualizarStatusCessaoVortX, with the timestamp
            // last, sent to the liquidation status procedure.
            object[] vParametros = new object[] { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS, ref vParametros);
        }
    }
}
