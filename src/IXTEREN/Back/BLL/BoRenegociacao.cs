/*
 * Exposes renegotiation operations: inclusion, status change, lookup by proposal key, filtered
 * listing and an open-renegotiation check by CPF. Each method passes its arguments unchanged to a
 * new DispatcherRenegociacao instance and returns that call's result. No state is kept between
 * calls, so they need no particular order.
 */
using System;
using System.Data;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.BLL
{
    public class BoRenegociacao
    {
        #region "Novo Controle"

        /// <summary>
        /// Every value, including the installments in pParcelas and the proposal number, goes to
        /// the dispatcher as given, with no checks at this level.
        /// </summary>
        public void IncluirRenegociacao(string pNrOper, string pProposalKey, DateTime pDataRef, DateTime pDataVcto, string pLinhaDigitavel, string pQRCodeURL, double pVlrReneg, Parcelas pParcelas, int pNumeroProposta)
        {
            new DispatcherRenegociacao().IncluirRenegociacao(pNrOper, pProposalKey, pDataRef, pDataVcto, pLinhaDigitavel, pQRCodeURL, pVlrReneg, pParcelas, pNumeroProposta);
        }

        public void AlterarStatusRenegociacao(string pProposalKey, DateTime pDataMov, StatusReneg pStatusReneg)
        {
             new DispatcherRenegociacao().AlterarStatusRenegociacao(pProposalKey, pDataMov, pStatusReneg);
        }

        public OperacaoRenegociacao ConsultarRenegociacao(string pProposalKey)
        {
             return new DispatcherRenegociacao().ConsultarRenegociacao(pProposalKey);
        }

        public DataSet ConsultarRenegociacaoLista(string pNumeroOperacao, DateTime pDtVctoIni, DateTime pDtVctoFim, StatusReneg pStatusReneg)
        {
             return new DispatcherRenegociacao().ConsultarRenegociacaoLista(pNumeroOperacao, pDtVctoIni, pDtVctoFim, pStatusReneg);
        }

        /// <summary>
        /// The boolean comes straight from the dispatcher.
        /// </summary>
        public bool ExisteRenegEmAberto(string pCPF)
        {
             return new DispatcherRenegociacao().ExisteRenegEmAberto(pCPF);
        }
        #endregion
    }
}
