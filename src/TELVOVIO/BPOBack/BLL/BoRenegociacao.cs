/*
 * Forwards renegotiation requests, each through a new DispatcherRenegociacao. A renegotiation is
 * created from an operation number, proposal key, dates, payment line, QR code URL, amount and
 * installment list, then looked up or given a new status by its proposal key. Filtered lists come
 * back as a DataSet, and an open renegotiation can be checked for by CPF.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using DML;
    using System;
    using System.Data;

    public class BoRenegociacao
    {
        /// <summary>
		/// Cria Renegociacão
		/// </summary>
		public void IncluirRenegociacao(
			string pNrOper, 
			string pProposalKey, 
			DateTime pDataRef, 
			DateTime pDataVcto, 
			string pLinhaDigitavel,
			string pQRCodeURL,
			double pVlrReneg, 
			Parcelas pParcelas)
        {
            DispatcherRenegociacao oDao = new DispatcherRenegociacao();
            // All eight values, including the installment list, go to one dispatcher call; nothing
            // is checked here and no transaction is opened.
            oDao.IncluirRenegociacao(pNrOper, pProposalKey, pDataRef, pDataVcto, pLinhaDigitavel, pQRCodeURL, pVlrReneg, pParcelas);
        }

        /// <summary>
        /// Atualiza Renegociacão
        /// </summary>
        public void AlterarStatusRenegociacao(string pProposalKey, DateTime pDataMov, DML.TiposBack.StatusReneg pStatusReneg)
        {
            DispatcherRenegociacao oDao = new DispatcherRenegociacao();
            // The proposal key picks the record; the movement date and new status are passed with
            // it unchanged.
            oDao.AlterarStatusRenegociacao(pProposalKey, pDataMov, pStatusReneg);
        }

        /// <summary>
        /// Busca registro de Renegociacao, a partir do Proposal Key
        /// </summary>
        public OperacaoRenegociacao ConsultarRenegociacao(string pProposalKey)
        {
            DispatcherRenegociacao oDao = new DispatcherRenegociacao();
            return oDao.ConsultarRenegociacao(pProposalKey);
        }

        /// <summary>
        /// Busca registro de Renegociacao, a partir de Filtros
        /// </summary>
        public DataSet ConsultarRenegociacaoLista(
            string pNumeroOperacao,
            DateTime pDtVctoIni,
            DateTime pDtVctoFim,
            DML.TiposBack.StatusReneg pStatusReneg
            )
        {
            DispatcherRenegociacao oDao = new DispatcherRenegociacao();
            // Filters by operation number, due-date range and status.
            return oDao.ConsultarRenegociacaoLista(pNumeroOperacao, pDtVctoIni, pDtVctoFim, pStatusReneg);
        }
        
        /// <summary>
        /// Verifica se existe renegociacao em aberto
        /// </summary>
        public bool ExisteRenegEmAberto(string pCPF)
        {
            DispatcherRenegociacao oDao = new DispatcherRenegociacao();
            // Returns the dispatcher's answer directly.
            return oDao.ExisteRenegEmAberto(pCPF);
        }
    }
}
