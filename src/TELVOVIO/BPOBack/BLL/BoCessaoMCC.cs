/*
 * Forwards MCC cession remittance and settlement queries and writes to DispatcherCessaoMCC. A
 * fresh dispatcher is built for each call and nothing is wrapped in a transaction, so each write
 * stands alone and two calls are never undone together. Operations are recorded through
 * IncluirOperacaoCessaoMCC and changed later through AtualizarStatusCessaoMCC; settlements follow
 * the same insert-then-update pattern with the Liquidacao pair. The update methods receive only
 * the operation number and pIDUnico, not the cession or sequence number, so those two values are
 * what a caller carries from the insert to the later status change.
 */
using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using System.Data;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.BLL
{
    public class BoCessaoMCC
    {
        public DataSet ConsultarOperacoesRemessaMCC(string pNumeroCessao, int pIDServico)
        {
            DispatcherCessaoMCC Dispatcher = new DispatcherCessaoMCC();
            return Dispatcher.ConsultarOperacoesRemessaMCC(pNumeroCessao, pIDServico);
        }
        
        /// <summary>
        /// Both dates are passed through as given; whether the range includes its ends is left to
        /// the dispatcher.
        /// </summary>
        public DataSet ConsultarOperacaoLiquidacaoMCC(DateTime pDataInicial, DateTime pDataFinal)
        {
            DispatcherCessaoMCC Dispatcher = new DispatcherCessaoMCC();
            return Dispatcher.ConsultarOperacaoLiquidacaoMCC(pDataInicial, pDataFinal);
        }

        public void IncluirOperacaoCessaoMCC(int pIdServico, string pNumeroCessao, string pNumeroOperacao,
            int pNumeroSequencial, StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            DispatcherCessaoMCC Dispatcher = new DispatcherCessaoMCC();
            Dispatcher.IncluirOperacaoCessaoMCC(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusCessaoMCC(string pNumeroOperacao, string pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            DispatcherCessaoMCC Dispatcher = new DispatcherCessaoMCC();
            Dispatcher.AtualizarStatusCessaoMCC(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }

        /// <summary>
        /// Unlike the operation insert, this also takes a parcel number and a control number, so
        /// the record points at a single instalment within the operation.
        /// </summary>
        public void IncluirLiquidacaoCessaoMCC(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroParcela, int pNumeroControle
            , int pNumeroSequencial, StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            DispatcherCessaoMCC Dispatcher = new DispatcherCessaoMCC();
            Dispatcher.IncluirLiquidacaoCessaoMCC(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusLiquidacaoCessaoMCC(string pNumeroOperacao, string pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            DispatcherCessaoMCC Dispatcher = new DispatcherCessaoMCC();
            Dispatcher.AtualizarStatusLiquidacaoCessaoMCC(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }
    }
}
