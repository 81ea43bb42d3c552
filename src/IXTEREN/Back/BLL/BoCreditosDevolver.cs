/*
 * Manages credits to be returned. Listing and inserting go straight to DispatcherCreditosDevolver,
 * while a status change is paired with a financial-statement entry inside one transaction.
 */
using System;
using System.Data;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.BLL
{
    public class BoCreditosDevolver
    {
        /// <summary>
        /// pVlrDevolucao and pHistoricoFinanceiro are used only for the statement entry; the status
        /// update receives the operation, installment, control number, date, user and status.
        /// </summary>
        public void AlterarStatusCreditoDevolver(string pNrOper, int pNrParc, int pCntrl, int pHistoricoFinanceiro, double pVlrDevolucao, DateTime pDataDevolucao, int pCodigoUsuario, StatusCreditosDevolver pStatus)
        {
            DispatcherCreditosDevolver lDispatcherCreditosDevolver = new DispatcherCreditosDevolver();
            DispatcherExtratoFinanceiro lDispatcherExtratoFinanceiro = new DispatcherExtratoFinanceiro();
            DispatcherTransacionalJD lDispatcher = new DispatcherTransacionalJD();
            // Both dispatchers are registered with the transactional dispatcher before BeginTrans,
            // and Commit runs only after both writes return.
            lDispatcher.AddDispatcher(lDispatcherCreditosDevolver);
            lDispatcher.AddDispatcher(lDispatcherExtratoFinanceiro);

            lDispatcher.BeginTrans();
            try
            {
                lDispatcherCreditosDevolver.AlterarStatusCreditoDevolver(pNrOper, pNrParc, pCntrl, pDataDevolucao, pCodigoUsuario, pStatus);
                // The return date is passed twice here, each time with its time of day stripped by
                // .Date.
                lDispatcherExtratoFinanceiro.IncluirExtratoFinanceiro(pNrOper, pNrParc, 99, pHistoricoFinanceiro, pDataDevolucao.Date, pVlrDevolucao, pDataDevolucao.Date, pCodigoUsuario, 0);
                lDispatcher.Commit();
            }
            catch (Exception exc)
            {
                // An exception from either write rolls back both, and callers then receive a plain
                // Exception carrying the original message text after a fixed Portuguese error
                // phrase.
                lDispatcher.Rollback();
                throw new Exception("Erro durante lançamento de devolução de crédito! Mensagem original: " + exc.Message);
            }
        }

        public DataSet ConsultarCreditosDevolverLista(string pNumeroOperacao, string pCPF, DateTime pDtMovIni, DateTime pDtMovFim, StatusCreditosDevolver pStatus)
        {
            DispatcherCreditosDevolver lDispatcherCreditosDevolver = new DispatcherCreditosDevolver();
            return lDispatcherCreditosDevolver.ConsultarCreditosDevolverLista(pNumeroOperacao, pCPF, pDtMovIni, pDtMovFim, pStatus);
        }

        /// <summary>
        /// Insertion is not wrapped in a transaction and writes no statement entry.
        /// </summary>
        public void IncluirCreditoDevolver(string pNrOper, int pNrParc, double pValorMovimento, DateTime pDataMovimento, DateTime pDataDevolucao, StatusCreditosDevolver pStatus, string pObservacao, string pIdentificadorExterno, int pCodigoUsuario)
        {
            DispatcherCreditosDevolver lDispatcherCreditosDevolver = new DispatcherCreditosDevolver();
            lDispatcherCreditosDevolver.IncluirCreditoDevolver(pNrOper, pNrParc, pValorMovimento, pDataMovimento, pDataDevolucao, pStatus, pObservacao, pIdentificadorExterno, pCodigoUsuario);
        }
    }
}
