/*
 * Records operation and liquidation statuses and queries pending remittance and liquidation
 * operations, with one method per stored procedure. Queries return the raw DataSet, and the write
 * methods build positional arrays into which they insert the current local time and the status
 * code converted by TiposBack.ConverterStatusProcessamento. Both include calls share their leading
 * fields, and the liquidation variant adds installment and control numbers.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherCessaoMCC : DispatcherBaseJD
    {
        #region Constantes
        private const string PROC_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA = "JD_SP_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA";
        private const string PROC_CESSAO_MCC_CONSULTAR_OPERACAO_LIQUIDACAO = "JD_SP_CESSAO_MCC_OPERACAO_LIQUIDACAO";

        private const string PROC_CESSAO_MCC_INCLUIR = "JD_SP_CESSAO_MCC_INCLUIR";
        private const string PROC_CESSAO_MCC_ATUALIZAR_STATUS = "JD_SP_CESSAO_MCC_ATUALIZAR_STATUS";

        private const string PROC_CESSAO_MCC_LIQUIDACAO_INCLUIR = "JD_SP_CESSAO_MCC_LIQUIDACAO_INCLUIR";
        private const string PROC_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS = "JD_SP_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS";

        #endregion Constantes

        /// <summary>
        /// Sends only the cession number and service ID, with no external-system code, and returns
        /// the DataSet unmapped.
        /// </summary>
        public DataSet ConsultarOperacoesRemessaMCC(string pNumeroCessao, int pIDServico)
        {
            object[] vParametros = new object[] { pNumeroCessao, pIDServico };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA, ref vParametros);
        }

        /// <summary>
        /// The two dates are passed unchanged. No ordering check is made here, so a pDataInicial
        /// later than pDataFinal reaches the procedure as given.
        /// </summary>
        public DataSet ConsultarOperacaoLiquidacaoMCC(DateTime pDataInicial, DateTime pDataFinal)
        {
            object[] vParametros = new object[] { pDataInicial, pDataFinal};
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_MCC_CONSULTAR_OPERACAO_LIQUIDACAO, ref vParametros);
        }

        public void IncluirOperacaoCessaoMCC(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // Eight values in order: service, cession, operation, sequence, DateTime.Now taken at
            // call time, converted status, unique ID and message.
            object[] vParametros = new object[] { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_MCC_INCLUIR, ref vParametros);
        }

        /// <summary>
        /// The order here is operation, status, unique ID, message, timestamp. This differs from
        /// the include call, where the timestamp comes before the status. Keep each array aligned
        /// with its own procedure.
        /// </summary>
        public void AtualizarStatusCessaoMCC(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            object[] vParametros = new object[] { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_MCC_ATUALIZAR_STATUS, ref vParametros);
        }

        public void IncluirLiquidacaoCessaoMCC(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroParcela, int pNumeroControle, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            // Ten values, which is the operation include layout with the installment and control
            // numbers inserted after the operation number. That moves the timestamp to the seventh
            // position.
            object[] vParametros = new object[] { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_MCC_LIQUIDACAO_INCLUIR, ref vParametros);
        }

        public void AtualizarStatusLiquidacaoCessaoMCC(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            // Uses the same five-value order as the operation status update, with the timestamp
            // last, sent to the liquidation status procedure.
            object[] vParametros = new object[] { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS, ref vParametros);
        }
    }
}
