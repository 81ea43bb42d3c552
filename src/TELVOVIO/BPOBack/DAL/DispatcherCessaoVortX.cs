/*
 * Records and queries the processing status of cessão operations and of their settlement
 * installments. Both queries hand back the raw DataSet without mapping, so callers work with
 * column names directly. The include methods log a new record with a status and message. The
 * update methods later change the status and message for a given operation number and unique id.
 * Each write stamps the record with DateTime.Now, taken at the moment of the call.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCessaoVortX : DispatcherBaseJD
    {
        #region declaracoes

        private const string PROC_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA = "JD_SP_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA_V3";
        private const string PROC_CESSAO_VORTX_CONSULTAR_OPERACAO_LIQUIDACAO = "JD_SP_CESSAO_VORTX_OPERACAO_LIQUIDACAO_V4";

        private const string PROC_CESSAO_VORTX_INCLUIR = "JD_SP_CESSAO_VORTX_INCLUIR";
        private const string PROC_CESSAO_VORTX_ATUALIZAR_STATUS = "JD_SP_CESSAO_VORTX_ATUALIZAR_STATUS";

        private const string PROC_CESSAO_VORTX_LIQUIDACAO_INCLUIR = "JD_SP_CESSAO_VORTX_LIQUIDACAO_INCLUIR_V2";
        private const string PROC_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS = "JD_SP_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS";

        #endregion

        public DataSet ConsultarOperacoesRemessaVortX(string pNumeroCessao, int pIDServico)
        {
            object[] parm = { pNumeroCessao, pIDServico };
            // The DataSet comes back unchanged, so an empty result or several tables reach the
            // caller as they are.
            return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_VORTX_CONSULTAR_OPERACOES_REMESSA, ref parm);
        }

        public DataSet ConsultarOperacaoLiquidacaoVortX(DateTime pDataInicial, DateTime pDataFinal)
        {
            object[] parm = { pDataInicial, pDataFinal };
            // Both dates are passed exactly as given, with no adjustment to time of day.
            return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_VORTX_CONSULTAR_OPERACAO_LIQUIDACAO, ref parm);
        }

        public void IncluirOperacaoCessaoVortX(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // DateTime.Now is this machine's local time. It sits in fifth position, between the
            // sequence number and the status, whereas the update methods put it last.
            object[] parm = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_VORTX_INCLUIR, ref parm);
        }

        public void AtualizarStatusCessaoVortX(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            // The array order differs from the parameter list: the converted status is placed
            // before pIDUnico, and the timestamp goes at the end.
            object[] parm = { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_VORTX_ATUALIZAR_STATUS, ref parm);
        }

        public void IncluirLiquidacaoCessaoVortX(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroParcela, int pNumeroControle, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // Ten values: like the operation insert, but with installment and control numbers
            // inserted between the operation number and the sequence number.
            object[] parm = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_VORTX_LIQUIDACAO_INCLUIR, ref parm);
        }

        public void AtualizarStatusLiquidacaoCessaoVortX(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            // Same array shape as AtualizarStatusCessaoVortX, sent to the settlement status
            // procedure.
            object[] parm = { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_VORTX_LIQUIDACAO_ATUALIZAR_STATUS, ref parm);
        }
    }
}
