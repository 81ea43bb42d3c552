using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;
using System.Collections.Generic;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Back.BLL
{
    /// <summary>
    /// Drives automatic reconciliation. Every date sent to the data layer is taken from the local
    /// clock at the time of the call.
    /// </summary>
    public class BoConvenioConciliacao
    {

        /// <summary>
        /// Obtém uma lista de convênios com a marcação de conciliação automática, ativos.
        /// </summary>
        /// <returns>Lista de objetos do tipo ConvenioConciliacao</returns>
        public List<ConvenioConciliacao> ObterConveniosAtivos()
        {
            DispatcherConvenioConciliacao lDispatcher = new DispatcherConvenioConciliacao();
            return lDispatcher.ObterConveniosAtivos(DateTime.Now);
        }

        /// <summary>
        /// Executa o processo para carga do Dashboard de Conciliação.
        /// </summary>
        /// <param name="pIdConvenioConciliacao">Identificador do convênio para Conciliação</param>
        public void EfetuarCargaDashboardConciliacao(int pIdConvenioConciliacao, int pDiasCorte, int pDiasCorridosAposDataCorte, out DateTime pDataRemessa)
        {
            // If cut-off day plus extra days runs past the end of this month, the overflow is
            // counted into next month. Example: cut-off 25 plus 10 in a 30-day month gives 35, so
            // day 5. DateTime.Now is read many times, so a call made across midnight at month end
            // can mix two months.
            int lDiaFimCorte = (pDiasCorte + pDiasCorridosAposDataCorte) > DateExtensions.LastDayOfThisMonth(DateTime.Now).Day //Caso o corte caia fora do mês, conta os dias excedentes no próximo mês
              ? pDiasCorte + pDiasCorridosAposDataCorte - DateExtensions.LastDayOfThisMonth(DateTime.Now).Day
              : pDiasCorte + pDiasCorridosAposDataCorte;

            // In December it becomes 13, which still works because it is only used as a month
            // offset below.
            int lMesCorte = (pDiasCorte + pDiasCorridosAposDataCorte) > DateExtensions.LastDayOfThisMonth(DateTime.Now).Day //Caso o corte caia fora do mês, pega o próximo mês
              ? DateTime.Now.Month + 1
              : DateTime.Now.Month;

            // Starts from the 1st of this month, moves forward 0 or 1 month, then adds day minus
            // 1. Example: with an offset of 1 and day 5, the result is the 5th of next month.
            pDataRemessa = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(lMesCorte - DateTime.Now.Month).AddDays(lDiaFimCorte - 1);

            DispatcherConvenioConciliacao lDispatcher = new DispatcherConvenioConciliacao();
            // Arguments in order: current year and month, today, the first day of next month, the
            // last day of next month, and the shipment date worked out above.
            lDispatcher.EfetuarCargaDashboardConciliacao(pIdConvenioConciliacao, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Date, DateExtensions.LastDayOfThisMonth(DateTime.Now).AddDays(1), DateExtensions.LastDayOfThisMonth(DateTime.Now.AddMonths(1)), pDataRemessa);
        }

        /// <summary>
        /// Obtém as remessas pendentes de processamento.
        /// </summary>
        /// <param name="pIdConvenioConciliacao">Identificador do convênio conciliacao (opcional)</param>
        /// <returns>Lista de remessas.</returns>
        public List<RemessaConciliacao> ObterRemessasPendentes(int pIdConvenioConciliacao)
        {
            DispatcherConvenioConciliacao lDispatcher = new DispatcherConvenioConciliacao();
            // Only remessas pending as of today's date, with the time dropped, are returned.
            return lDispatcher.ObterRemessasPendentes(pIdConvenioConciliacao, DateTime.Now.Date);
        }

        /// <summary>
        /// Atualiza o status de uma remessa conciliacao
        /// </summary>
        /// <param name="pIdConvenio">Identificador do Convenio</param>
        /// <param name="pStatusRemessa">Novo Status da Remessa</param>
        /// <param name="pIdArquivo">Identificador do arquivo (opcional)</param>
        public void AtualizarStatusRemessa(int pIdConvenio, int pStatusRemessa, int pIdArquivo)
        {
            DispatcherConvenioConciliacao lDispatcher = new DispatcherConvenioConciliacao();
            // The timestamp of the status change is always the local time when this method runs.
            lDispatcher.AtualizarStatusRemessa(pIdConvenio, DateTime.Now, pStatusRemessa, pIdArquivo);
        }

        /// <summary>
        /// Insere uma ocorrencia no log de conciliação
        /// </summary>
        /// <param name="pIdConvenio">Identificador do Convênio</param>
        /// <param name="pTipoOcorrencia">Tipo da Ocorrência</param>
        /// <param name="pTextoOcorrencia">Texto da Ocorrência</param>
        public void InserirOcorrenciaConciliacao(int pIdConvenio, int pTipoOcorrencia, string pTextoOcorrencia)
        {
            DispatcherConvenioConciliacao lDispatcher = new DispatcherConvenioConciliacao();
            // Each log entry is stamped with the local time when this method runs.
            lDispatcher.InserirOcorrenciaConciliacao(pIdConvenio, DateTime.Now, pTipoOcorrencia, pTextoOcorrencia);
        }
    }
}
