/*
 * Reverses a set of installments of one contract inside a single transaction, with one dispatcher
 * call per installment.
 */
using System;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoEstornoParcela
    {
        public void EstornarParcelas(string pNumeroContrato, Parcelas pParcelas, DateTime pDataMovimento, 
            int pCodigoUsuario,  bool pFechamentoContabil)
        {
            DispatcherEstornoParcela lDspEstornoParcela = new DispatcherEstornoParcela();
            DispatcherTransacionalJD lDsp = new DispatcherTransacionalJD();
            lDsp.AddDispatcher(lDspEstornoParcela);

            lDsp.BeginTrans();
            try
            {
                // Each installment supplies its number and its reversal history code, and
                // pDataMovimento is passed twice. An empty collection commits with no writes. A
                // null HistoricoFinanceiroEstorno throws and rolls back every installment.
                foreach (Parcela lParcela in pParcelas)
                {
                    lDspEstornoParcela.EstornarParcela(pNumeroContrato, lParcela.NumeroParcela, lParcela.HistoricoFinanceiroEstorno.Codigo, pDataMovimento, pDataMovimento, 
                        pCodigoUsuario, pFechamentoContabil); 
                }
                lDsp.Commit();
            }
            catch (Exception exc)
            {
                lDsp.Rollback();
                throw new Exception(exc.Message);
            }
        }
    }
}
