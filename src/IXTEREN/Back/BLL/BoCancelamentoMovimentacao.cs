/*
 * Cancels movement entries of a contract's parcelas through DispatcherCancelamentoMovimentacao
 * inside one transaction, rolling back every parcela of the call if any cancellation fails.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;

namespace IXTEREN.Back.BLL
{
    public class BoCancelamentoMovimentacao
    {
        public void CancelarMovimentoParcelas(string pNumeroContrato, Parcelas pParcelas, string pMotivo, int pCodigoUsuario, bool pFechamentoContabil)
        {
            DispatcherCancelamentoMovimentacao Dispatcher = new DispatcherCancelamentoMovimentacao();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();

            try
            {
                foreach (Parcela Parcela in pParcelas)
                {
                    // Each parcela is identified by its NumeroParcela and Controle. The fourth
                    // argument is always 0, and the motive, user and closing flag are the same for
                    // all parcelas.
                    Dispatcher.CancelarMovimentacao(pNumeroContrato, Parcela.NumeroParcela, Parcela.Controle, 0, pMotivo, pCodigoUsuario, pFechamentoContabil);
                }

                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                DispatcherTransacional.Rollback();

                // After rollback, only the message text is carried into the new Exception, so the
                // original exception type is not kept.
                throw new Exception(ex.Message);
            }
        }
    }
}
