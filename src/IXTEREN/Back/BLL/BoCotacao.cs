/*
 * Reads and writes indexer quotations through a new DispatcherCotacao per call, with no checks of
 * its own.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;

namespace IXTEREN.Back.BLL
{
    public class BoCotacao
    {
        public Cotacoes ConsultarListaCotacao(int pCodigoIndexador)
        {
            DispatcherCotacao lDispatcherCotacao = new DispatcherCotacao();
            return lDispatcherCotacao.ConsultarListaCotacao(pCodigoIndexador);
        }

        /// <summary>
        /// A single quotation is addressed by the indexer code plus a validity date; the list call
        /// takes only the indexer code.
        /// </summary>
        public Cotacao ConsultarCotacao(int pCodigoIndexador, DateTime pDataValidade)
        {
            DispatcherCotacao lDispatcherCotacao = new DispatcherCotacao();
            return lDispatcherCotacao.ConsultarCotacao(pCodigoIndexador, pDataValidade);
        }

        /// <summary>
        /// Insert and update both take the whole Cotacao object and pass it on unchanged.
        /// </summary>
        public void IncluirCotacao(Cotacao pCotacao)
        {
            DispatcherCotacao lDispatcherCotacao = new DispatcherCotacao();
            lDispatcherCotacao.IncluirCotacao(pCotacao);
        }

        public void AlterarCotacao(Cotacao pCotacao)
        {
            DispatcherCotacao lDispatcherCotacao = new DispatcherCotacao();
            lDispatcherCotacao.AlterarCotacao(pCotacao);
        }

    }
}
