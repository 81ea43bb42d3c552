using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;
using System.Transactions;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Pass-through operations for credit assignments (cessões) and for the date of the last
    /// settlement. None of these methods opens a transaction.
    /// </summary>
    public class BoCessao
    {
        /// <summary>
        /// Método que efetua a consulta do Cessão, retornando o objeto Cessão.
        /// </summary>
        /// <param name="pNumeroCessao">Número da Cessão.</param>
        /// <returns>Cessão.</returns>
        public DML.Cessao ConsultarCessao(string pNumeroCessao)
        {
            // Lookup is by the assignment number given as a string.
            DispatcherCessao Dispatcher = new DispatcherCessao();
            return Dispatcher.ConsultarCessao(pNumeroCessao);
        }

        /// <summary>
        /// Método que efetua a consulta de uma lista de Cessões, retornando um objeto Cessões.
        /// </summary>
        /// <param name="pTipoLancamentoCessao">Tipo de Lançamento da Cessão.</param>
        /// <returns>Cessões.</returns>
        public DML.Cessoes ConsultarListaCessao(TipoLancamentoCessao pTipoLancamentoCessao)
        {
            DispatcherCessao Dispatcher = new DispatcherCessao();
            return Dispatcher.ConsultarListaCessao(pTipoLancamentoCessao);
        }

        /// <summary>
        /// Método que efetua a consulta de uma lista de Cessões, retornando um objeto Cessões.
        /// </summary>
        /// <param name="pNumeroCessao">Número da Cessão.</param>
        /// <returns>Cessões.</returns>
        public DML.Cessoes ConsultarListaCessaoPaginada(string pNumeroCessao, string pNomeCessao, TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao, int pStartRow, int pMaxRows)
        {
            // pStartRow and pMaxRows are handed on unchanged, so the paging rules belong to the
            // dispatcher.
            DispatcherCessao Dispatcher = new DispatcherCessao();
            return Dispatcher.ConsultarListaCessaoPaginada(pNumeroCessao, pNomeCessao, pTipoCessao, pDataBaseCessao, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Método que efetua a consulta de uma lista de Cessões, retornando um objeto Cessões.
        /// </summary>
        /// <param name="pNumeroCessao">Número da Cessão.</param>
        /// <returns>Cessões.</returns>
        public int ConsultarListaCessaoQtdPaginada(string pNumeroCessao, string pNomeCessao, TipoLancamentoCessao pTipoCessao, DateTime pDataBaseCessao)
        {
            // Takes the same filters as ConsultarListaCessaoPaginada, without the paging
            // arguments. Use it with matching filters to get the total count for paging.
            DispatcherCessao Dispatcher = new DispatcherCessao();
            return Dispatcher.ConsultarListaCessaoQtdPaginada(pNumeroCessao, pNomeCessao, pTipoCessao, pDataBaseCessao);
        }

        /// <summary>
        /// Método para Incluir uma nova Cessão.
        /// </summary>
        public void IncluirCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TipoCessao pTipoCessao, TipoLancamentoCessao pTipoLancamentoCessao
            , DateTime pDataCessao, double pValorCessao, double pTaxaCessao, TipoSistemaExternoCessao pTipoSistemaExterno
            , TipoLayoutCapturaAquisicao pTipoLayout, int? pCodMod = null)
        {
            // pCodMod is optional and defaults to null, which is passed on as null.
            DispatcherCessao Dispatcher = new DispatcherCessao();
            Dispatcher.IncluirCessao(pNumeroCessao, pCodigoFIDC, pNomeCessao, pTipoCessao, pTipoLancamentoCessao, pDataCessao, pValorCessao, pTaxaCessao, pTipoSistemaExterno, pTipoLayout, pCodMod);
        }

        /// <summary>
        /// Método para Alterar uma Cessão.
        /// </summary>
        public void AlterarCessao(string pNumeroCessao, int pCodigoFIDC, string pNomeCessao, TipoCessao pTipoCessao, TipoLancamentoCessao pTipoLancamentoCessao
            , DateTime pDataCessao, double pValorCessao, double pTaxaCessao, TipoSistemaExternoCessao pTipoSistemaExterno
            , TipoLayoutCapturaAquisicao pTipoLayout, int? pCodMod = null)
        {
            // This takes the same arguments as IncluirCessao. The assignment to change is
            // identified by pNumeroCessao.
            DispatcherCessao Dispatcher = new DispatcherCessao();
            Dispatcher.AlterarCessao(pNumeroCessao, pCodigoFIDC, pNomeCessao, pTipoCessao, pTipoLancamentoCessao, pDataCessao, pValorCessao, pTaxaCessao, pTipoSistemaExterno, pTipoLayout, pCodMod);
        }

        /// <summary>
        /// Método para atualizar a Data da Última Liquidação (Fechamento)
        /// </summary>
        /// <param name="pDataFechamento">Nova Data de Fechamento.</param>
        public void AtualizarDataUltimaLiquidacao(DateTime pDataFechamento)
        {
            DispatcherCessao Dispatcher = new DispatcherCessao();
            // Sets the closing date that ConsultarDataUltimaLiquidacao returns.
            Dispatcher.AtualizarDataUltimaLiquidacao(pDataFechamento);
        }

        /// <summary>
        /// Método que efetua a consulta da data de fechamento.
        /// </summary>
        /// <returns>Data Última Liquidação.</returns>
        public DateTime ConsultarDataUltimaLiquidacao()
        {
            DispatcherCessao Dispatcher = new DispatcherCessao();
            return Dispatcher.ConsultarDataUltimaLiquidacao();
        }

    }
}
