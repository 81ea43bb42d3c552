/*
 * Forwards VortX cession remittance and settlement queries and status writes to
 * DispatcherCessaoVortX, with signatures that mirror the MCC counterpart. Every method builds a
 * new dispatcher and calls it once outside any transaction, so an insert and a later status update
 * are separate units of work. Operation records and settlement records each have an insert and an
 * update, and the updates carry only the operation number and pIDUnico to reach the earlier
 * record.
 */
using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using System.Data;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.BLL
{
    public class BoCessaoVortX
    {
        /// <summary>
        /// pIDServico is passed together with the cession number to select the remittance
        /// operations; the DataSet is returned exactly as the dispatcher builds it.
        /// </summary>
        public DataSet ConsultarOperacoesRemessaVortX(string pNumeroCessao, int pIDServico)
        {
            DispatcherCessaoVortX Dispatcher = new DispatcherCessaoVortX();
            return Dispatcher.ConsultarOperacoesRemessaVortX(pNumeroCessao, pIDServico);
        }
        
        public DataSet ConsultarOperacaoLiquidacaoVortX(DateTime pDataInicial, DateTime pDataFinal)
        {
            DispatcherCessaoVortX Dispatcher = new DispatcherCessaoVortX();
            return Dispatcher.ConsultarOperacaoLiquidacaoVortX(pDataInicial, pDataFinal);
        }

        public void IncluirOperacaoCessaoVortX(int pIdServico, string pNumeroCessao, string pNumeroOperacao,
            int pNumeroSequencial, StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            DispatcherCessaoVortX Dispatcher = new DispatcherCessaoVortX();
            Dispatcher.IncluirOperacaoCessaoVortX(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusCessaoVortX(string pNumeroOperacao, string pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            DispatcherCessaoVortX Dispatcher = new DispatcherCessaoVortX();
            Dispatcher.AtualizarStatusCessaoVortX(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }

        /// <summary>
        /// Takes parcel and control numbers in addition to the operation fields, so a settlement
        /// record points at a single instalment.
        /// </summary>
        public void IncluirLiquidacaoCessaoVortX(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroParcela, int pNumeroControle
            , int pNumeroSequencial, StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
        {
            DispatcherCessaoVortX Dispatcher = new DispatcherCessaoVortX();
            Dispatcher.IncluirLiquidacaoCessaoVortX(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusLiquidacaoCessaoVortX(string pNumeroOperacao, string pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            DispatcherCessaoVortX Dispatcher = new DispatcherCessaoVortX();
            Dispatcher.AtualizarStatusLiquidacaoCessaoVortX(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }
    }
}
