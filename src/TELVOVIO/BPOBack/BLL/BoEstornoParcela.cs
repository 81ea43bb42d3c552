/*
 * Reverses several installments of one contract as a single unit of work. A
 * DispatcherEstornoParcela is enlisted in a DispatcherTransacionalJD, and each installment is
 * reversed in turn. The whole batch is then committed together, or rolled back if any step throws.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;
    using System;
    public class BoEstornoParcela
    {
        public void EstornarParcelas(string pNumeroContrato, Parcelas pParcelas, DateTime pDataMovimento, int pCodigoUsuario, bool pFechamentoContabil)
        {
            DispatcherEstornoParcela dispatcherEstornoParcela = new DispatcherEstornoParcela();
            DispatcherTransacionalJD dispatcherTransacional = new DispatcherTransacionalJD();
            dispatcherTransacional.AddDispatcher(dispatcherEstornoParcela);
            dispatcherTransacional.BeginTrans();
            try
            {
                // pDataMovimento fills two separate date parameters of EstornarParcela with the
                // same value. Each installment also supplies its own reversal history code.
                foreach (Parcela parcela in pParcelas)
                    dispatcherEstornoParcela.EstornarParcela(pNumeroContrato, parcela.NumeroParcela, parcela.HistoricoFinanceiroEstorno.Codigo, pDataMovimento, pDataMovimento, pCodigoUsuario, pFechamentoContabil);

                dispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                dispatcherTransacional.Rollback();
                // The new Exception carries only the original message, so the original type, stack
                // trace and inner exception do not reach the caller.
                throw new Exception(ex.Message);
            }
        }
    }
}
