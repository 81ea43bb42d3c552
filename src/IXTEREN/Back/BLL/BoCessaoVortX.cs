/*
 * Wraps DispatcherCessaoVortX with the same shape as BoCessaoMCC. For operations it has a remessa
 * query, an insert and a status update; for liquidations it has a date-range query, an insert and
 * a status update. Every call creates a new dispatcher and forwards its arguments unchanged, with
 * no transaction across calls.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using System;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoCessaoVortX
    {
        /// <summary>
        /// Returns the dispatcher's DataSet for the given cessão number and service ID.
        /// </summary>
        public DataSet ConsultarOperacoesRemessaVortX(String pNumeroCessao, int pIDServico)
        {
            return new DispatcherCessaoVortX().ConsultarOperacoesRemessaVortX(pNumeroCessao, pIDServico);
        }

        /// <summary>
        /// The date bounds are forwarded without checking their order.
        /// </summary>
        public DataSet ConsultarOperacaoLiquidacaoVortX(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherCessaoVortX().ConsultarOperacaoLiquidacaoVortX(pDataInicial, pDataFinal);
        }

        /// <summary>
        /// Records one operation sequence with its status, unique ID and message.
        /// AtualizarStatusCessaoVortX later takes the same operation number and pIDUnico.
        /// </summary>
        public void IncluirOperacaoCessaoVortX(Int32 pIdServico, String pNumeroCessao, String pNumeroOperacao, Int32 pNumeroSequencial, StatusProcessamento pStatusProcessamento, String pIDUnico, String pMensagem)
        {
            new DispatcherCessaoVortX().IncluirOperacaoCessaoVortX(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusCessaoVortX(String pNumeroOperacao, String pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            new DispatcherCessaoVortX().AtualizarStatusCessaoVortX(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }

        /// <summary>
        /// Adds the parcela and control numbers to the operation fields, while the matching status
        /// update takes only the operation number and pIDUnico.
        /// </summary>
        public void IncluirLiquidacaoCessaoVortX(Int32 pIdServico, String pNumeroCessao, String pNumeroOperacao, Int32 pNumeroParcela, Int32 pNumeroControle, Int32 pNumeroSequencial, StatusProcessamento pStatusProcessamento, String pIDUnico, String pMensagem)
        {
            new DispatcherCessaoVortX().IncluirLiquidacaoCessaoVortX(pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, pStatusProcessamento, pIDUnico, pMensagem);
        }

        public void AtualizarStatusLiquidacaoCessaoVortX(String pNumeroOperacao, String pIDUnico, StatusProcessamento pStatusProcessamento, string pMensagem)
        {
            new DispatcherCessaoVortX().AtualizarStatusLiquidacaoCessaoVortX(pNumeroOperacao, pIDUnico, pStatusProcessamento, pMensagem);
        }

    }
}
