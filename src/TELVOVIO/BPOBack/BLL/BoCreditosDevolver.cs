using System;
using TELVOVIO.BPOBack.DML;
using System.Data;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para Creditos a Devolver.
    /// </summary>
    public class BoCreditosDevolver
    {
        /// <summary>
        /// Altera o status do crédito a devolver e grava o lançamento no extrato financeiro.
        /// </summary>
        public void AlterarStatusCreditoDevolver(string pNrOper, int pNrParc, int pCntrl, int pHistoricoFinanceiro, double pVlrDevolucao, DateTime pDataDevolucao, int pCodigoUsuario, StatusCreditosDevolver pStatus)
        {
            // The status change and the financial extract entry must both succeed or both fail, so
            // both dispatchers join one transaction.
            DispatcherCreditosDevolver DispatcherCredDev = new DispatcherCreditosDevolver();
            DispatcherExtratoFinanceiro DispatcherExFin = new DispatcherExtratoFinanceiro();

            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(DispatcherCredDev);
            // Both dispatchers must be registered before BeginTrans.
            DispatcherTransacional.AddDispatcher(DispatcherExFin);
            DispatcherTransacional.BeginTrans();

            try
            {
                // The status is changed first. If the extract insert then fails, the status change
                // is rolled back with it.
                DispatcherCredDev.AlterarStatusCreditoDevolver(pNrOper, pNrParc, pCntrl, pDataDevolucao, pCodigoUsuario, pStatus);

                // Only the date part of pDataDevolucao is used, both as the movement date and as
                // the posting date.
                DispatcherExFin.IncluirExtratoFinanceiro(pNrOper, pNrParc, 99, pHistoricoFinanceiro, pDataDevolucao.Date, pVlrDevolucao, pDataDevolucao.Date, pCodigoUsuario, 0);

                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                DispatcherTransacional.Rollback();
                // The original message is added to the text of the new exception.
                throw new Exception("Erro durante lançamento de devolução de crédito! Mensagem original: " + ex.Message);
            }
        }

        /// <summary>
        /// Consulta uma lista de creditos a devolver.
        /// </summary>
        /// <param name="pNumeroOperacao">Number of Operation.</param> 
        /// <param name="pCPF">CPF of the client.</param>
        /// <param name="pDtMovIni">Start of movement date.</param>
        /// <param name="pDtMovFim">End of movement date.</param>
        /// <param name="pStatus">Status of Credito.</param>
        public DataSet ConsultarCreditosDevolverLista(
               string pNumeroOperacao
              , string pCPF
              , DateTime pDtMovIni //Data Movimento
              , DateTime pDtMovFim
              , StatusCreditosDevolver pStatus)
        {
            // The dates filter on the movement date, and the status filter narrows the result to
            // one StatusCreditosDevolver value.
            return new DispatcherCreditosDevolver().ConsultarCreditosDevolverLista(pNumeroOperacao, pCPF, pDtMovIni, pDtMovFim, pStatus);
        }
    }
}
