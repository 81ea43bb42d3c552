/*
 * Business-layer facade for financial history entries. It offers read by code, a list filtered by
 * situation and type, insert, update, and a check for whether an entry already exists under
 * another lancamento code. Each method makes its own DispatcherHistoricoFinanceiro and returns its
 * result as is. No validation runs here, so a caller that needs the duplicate check must call
 * HistFinJaExisteEmOutroCodLancamento before including or altering.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using System;
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;

    public class BoHistoricoFinanceiro
    {
        public HistoricoFinanceiro ConsultarHistoricoFinanceiro(int pCodigoHistorico)
        {
            DispatcherHistoricoFinanceiro dispatcherHistFinanceiro = new DispatcherHistoricoFinanceiro();

            return dispatcherHistFinanceiro.ConsultarHistoricoFinanceiro(pCodigoHistorico);
        }

        /// <summary>
        /// Both filters are TiposBack enum values and are passed unchanged to the dispatcher query.
        /// </summary>
        public HistoricosFinanceiro ConsultarListaHistoricoFinanceiro(TiposBack.TipoSituacao pSituacao, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro)
        {
            DispatcherHistoricoFinanceiro dispatcherHistFinanceiro = new DispatcherHistoricoFinanceiro();

            return dispatcherHistFinanceiro.ConsultarListaHistoricoFinanceiro(pSituacao, pTipoHistoricoFinanceiro);
        }

        /// <summary>
        /// The caller supplies the code rather than receiving one back. The six parameters match
        /// AlterarHistoricoFinanceiro one for one, so a form can feed either method the same
        /// values.
        /// </summary>
        public void IncluirHistoricoFinanceiro(int pCodigo, string pDescricao, TiposBack.TipoSituacao pStatus, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            DispatcherHistoricoFinanceiro dispatcherHistFinanceiro = new DispatcherHistoricoFinanceiro();
            dispatcherHistFinanceiro.IncluirHistoricoFinanceiro(pCodigo, pDescricao, pStatus, pTipoHistoricoFinanceiro, pTipoHistoricoLiberacao, pCodigoHistoricoLancamento);
        }

        /// <summary>
        /// Takes the same parameters as the insert, with pCodigo leading the list.
        /// </summary>
        public void AlterarHistoricoFinanceiro(int pCodigo, string pDescricao, TiposBack.TipoSituacao pStatus, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            DispatcherHistoricoFinanceiro dispatcherHistFinanceiro = new DispatcherHistoricoFinanceiro();

            dispatcherHistFinanceiro.AlterarHistoricoFinanceiro(pCodigo, pDescricao, pStatus, pTipoHistoricoFinanceiro, pTipoHistoricoLiberacao, pCodigoHistoricoLancamento);
        }

        /// <summary>
        /// Takes two history codes, the one being registered and the one to check, and returns the
        /// dispatcher's boolean unchanged. The include and alter methods above never call it.
        /// </summary>
        public Boolean HistFinJaExisteEmOutroCodLancamento(Int32 pCodHistFinCadastro, Int32 pCodHistFinCriticar)
        {
            DispatcherHistoricoFinanceiro dispatcherHistFinanceiro = new DispatcherHistoricoFinanceiro();

            return dispatcherHistFinanceiro.HistFinJaExisteEmOutroCodLancamento(pCodHistFinCadastro, pCodHistFinCriticar);
        }
    }
}
