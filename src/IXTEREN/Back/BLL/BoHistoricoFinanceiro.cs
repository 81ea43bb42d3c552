using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.BLL
{
    /// <summary>
    /// Financial history codes.
    /// </summary>
    public class BoHistoricoFinanceiro
    {
        /// <summary>
        /// Retorna o histórico financeiro correspondente ao código infomado.
        /// </summary>
        /// <param name="pCodigoHistorico">Código do histórico desejado.</param>
        /// <returns>Retornará uma instacia de HistoricoFinanceiro.</returns>
        public HistoricoFinanceiro ConsultarHistoricoFinanceiro(int pCodigoHistorico)
        {
            // Loads one history by its code.
            DispatcherHistoricoFinanceiro lDspHistoricoFinanceiro = new DispatcherHistoricoFinanceiro();
            return lDspHistoricoFinanceiro.ConsultarHistoricoFinanceiro(pCodigoHistorico);
        }

        /// <summary>
        /// Retorna a lista de históricos financeiros de acordo com a situação informada.
        /// </summary>
        /// <param name="pSituacao">A situação do histórico financeiro desejado</param>
        /// <param name="pTipoHistoricoFinanceiro">Tipo de Histórico Financeiro a ser retornado</param>
        /// <returns>Retornará uma instancia de HistoricosFinanceiro</returns>
        public HistoricosFinanceiro ConsultarListaHistoricoFinanceiro(TipoSituacao pSituacao, TipoHistoricoFinanceiro pTipoHistoricoFinanceiro)
        {
            // Lists histories filtered by status and by type.
            DispatcherHistoricoFinanceiro lDspHistoricoFinanceiro = new DispatcherHistoricoFinanceiro();
            return lDspHistoricoFinanceiro.ConsultarListaHistoricoFinanceiro(pSituacao, pTipoHistoricoFinanceiro);
        }

        /// <summary>
        /// Inclui um histórico financeiro no banco de dados
        /// </summary>
        /// <param name="pCodigo">Código do Histórico</param>
        /// <param name="pDescricao">Descrição do Histórico</param>
        /// <param name="pStatus">Situação do Histórico</param>
        /// <param name="pTipoHistoricoFinanceiro">Histórico é de débito, crédito ou lançamento</param>
        /// <param name="pTipoHistoricoLiberacao">Histórico é de liberação ou estorno</param>
        /// <param name="pCodigoHistoricoLancamento">Caso seja um estorno, este campo conterá o código do histórico de lançamento principal</param>
        public void IncluirHistoricoFinanceiro(int pCodigo, string pDescricao, TipoSituacao pStatus, TipoHistoricoFinanceiro pTipoHistoricoFinanceiro,
                                               TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            // For reversal histories, pCodigoHistoricoLancamento links back to the main posting
            // history. Whether it is required is not checked here.
            DispatcherHistoricoFinanceiro lDspHistoricoFinanceiro = new DispatcherHistoricoFinanceiro();
            lDspHistoricoFinanceiro.IncluirHistoricoFinanceiro(pCodigo, pDescricao, pStatus, pTipoHistoricoFinanceiro, pTipoHistoricoLiberacao, pCodigoHistoricoLancamento);
        }

        /// <summary>
        /// Altera um histórico financeiro no banco de dados
        /// </summary>
        /// <param name="pCodigo">Código do Histórico</param>
        /// <param name="pDescricao">Descrição do Histórico</param>
        /// <param name="pStatus">Situação do Histórico</param>
        /// <param name="pTipoHistoricoFinanceiro">Histórico é de débito, crédito ou lançamento</param>
        /// <param name="pTipoHistoricoLiberacao">Histórico é de liberação ou estorno</param>
        /// <param name="pCodigoHistoricoLancamento">Caso seja um estorno, este campo conterá o código do histórico de lançamento principal</param>
        public void AlterarHistoricoFinanceiro(int pCodigo, string pDescricao, TipoSituacao pStatus, TipoHistoricoFinanceiro pTipoHistoricoFinanceiro,
                                               TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            // Overwrites all fields of the history identified by pCodigo.
            DispatcherHistoricoFinanceiro lDspHistoricoFinanceiro = new DispatcherHistoricoFinanceiro();
            lDspHistoricoFinanceiro.AlterarHistoricoFinanceiro(pCodigo, pDescricao, pStatus, pTipoHistoricoFinanceiro, pTipoHistoricoLiberacao, pCodigoHistoricoLancamento);
        }

        /// <summary>
        /// Verifica se já existe um código de lançamento igual a este no histórico financeiro, diferente do próprio
        /// histórico de código passado como parâmetro.
        /// </summary>
        /// <param name="pCodHistFinCadastro">Código de histórico financeiro a ser ignorado no teste de existencia do código de lançamento</param>
        /// <param name="pCodHistFinCriticar">Código de lançamento a ser testado</param>
        /// <returns>Retorna true caso já exista este código de lançamento em outro histórico financeiro.</returns>
        public bool HistFinJaExisteEmOutroCodLancamento(int pCodHistFinCadastro, int pCodHistFinCriticar)
        {
            // Used to stop two histories from pointing to the same posting code. The history being
            // edited is left out of the check.
            DispatcherHistoricoFinanceiro lDspHistoricoFinanceiro = new DispatcherHistoricoFinanceiro();
            return lDspHistoricoFinanceiro.HistFinJaExisteEmOutroCodLancamento(pCodHistFinCadastro,pCodHistFinCriticar);
        }
    }
}
