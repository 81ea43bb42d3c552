using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para Cotação.
    /// </summary>
    public class BoCotacao
    {
        /// <summary>
        /// Método que efetua a consulta da Lista de Cotações de um determinado indexador, retornando o objeto Cotações.
        /// </summary>
        /// <param name="pCodigoIndexador">Código do Indexador para ser consultado.</param>
        /// <returns>Cotações.</returns>
        public Cotacoes ConsultarListaCotacao(int pCodigoIndexador)
        {
            // Returns every quote for the index, with no date filter.
            DispatcherCotacao Dispatcher = new DispatcherCotacao();
            return Dispatcher.ConsultarListaCotacao(pCodigoIndexador);
        }

        /// <summary>
        /// Método que efetua a consulta da Cotação de um determinado indexador em uma data de validade, retornando o objeto Cotação.
        /// </summary>
        /// <param name="pCodigoIndexador">Código do Indexador para ser consultado.</param>
        /// <returns>Cotação.</returns>
        public Cotacao ConsultarCotacao(int pCodigoIndexador, DateTime pDataValidade)
        {
            // Looks up the quote of one index for the given validity date.
            DispatcherCotacao Dispatcher = new DispatcherCotacao();
            return Dispatcher.ConsultarCotacao(pCodigoIndexador, pDataValidade);
        }

        /// <summary>
        /// Método para Incluir uma Cotação.
        /// </summary>
        /// <param name="pCotacao">Objeto com a Cotação a ser incluída.</param>
        public void IncluirCotacao(Cotacao pCotacao)
        {
            // Inserts the quote object exactly as the caller built it.
            DispatcherCotacao Dispatcher = new DispatcherCotacao();
            Dispatcher.IncluirCotacao(pCotacao);
        }

        /// <summary>
        /// Método para Alterar uma Cotação.
        /// </summary>
        /// <param name="pCotacao">Objeto com a Cotação a ser Alterada.</param>
        public void AlterarCotacao(Cotacao pCotacao)
        {
            // The quote to change is identified by the data in the object passed in.
            DispatcherCotacao Dispatcher = new DispatcherCotacao();
            Dispatcher.AlterarCotacao(pCotacao);
        }


    }
}
