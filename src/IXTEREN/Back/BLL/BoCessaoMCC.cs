/*
 * Wraps DispatcherCessaoMCC for two flows, each made of a query, an insert and a status update.
 * One flow handles remessa of operations; the other handles liquidation of parcelas within a date
 * range. Every call uses a new dispatcher and passes its arguments unchanged, with no transaction
 * across calls. Both status updates take the operation number and pIDUnico, values that the
 * matching insert also receives.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoCessaoMCC
    {
        public DataSet ConsultarOperacoesRemessaMCC(String pNumeroCessao, int pIDServico)
        {
            return new DispatcherCessaoMCC().ConsultarOperacoesRemessaMCC(pNumeroCessao, pIDServico);
        }

        /// <summary>
        /// pDataInicial and pDataFinal are passed through without any check on their order.
        /// </summary>
        public DataSet ConsultarOperacaoLiquidacaoMCC(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherCessaoMCC().ConsultarOperacaoLiquidacaoMCC(pDataInicial, pDataFinal);
        }

        public void IncluirOperacaoCessaoMCC(Int32 pIdServico, String pNumeroCessao, String pNumeroOperacao, Int32 pNumeroSequencial, StatusProcessamento pStatusProcessamento, String pIDUnico, String pMensagem)
        {
            new DispatcherCessaoMCC().IncluirOperacaoCessaoMCC(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        /// <summary>
        /// Updates status and message using only operation number and pIDUnico; the cessão number
        /// and sequence are not part of this call.
        /// </summary>
        public void AtualizarStatusCessaoMCC(String pNumeroOperacao, String pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            new DispatcherCessaoMCC().AtualizarStatusCessaoMCC(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }

        /// <summary>
        /// Unlike IncluirOperacaoCessaoMCC, this also carries the parcela number and control number
        /// of the liquidated parcela.
        /// </summary>
        public void IncluirLiquidacaoCessaoMCC(Int32 pIdServico, String pNumeroCessao, String pNumeroOperacao, Int32 pNumeroParcela, Int32 pNumeroControle, Int32 pNumeroSequencial, StatusProcessamento pStatusProcessamento, String pIDUnico, String pMensagem)
        {
            new DispatcherCessaoMCC().IncluirLiquidacaoCessaoMCC(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusLiquidacaoCessaoMCC(String pNumeroOperacao, String pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            new DispatcherCessaoMCC().AtualizarStatusLiquidacaoCessaoMCC(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }
    }
}
