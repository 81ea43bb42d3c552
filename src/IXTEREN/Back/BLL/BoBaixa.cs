/*
 * Records baixa of parcelas through DispatcherBaixa in two ways, each inside one
 * DispatcherTransacionalJD transaction. For one contract, the parcelas are sent one call at a
 * time. For a file, they are staged row by row into a temporary table and then processed by one
 * batch call. A failure at any point rolls back the whole call and rethrows
 * EBackOfficeBaseException with the contract number or file ID. BaixaParcelasEmpregador forwards
 * directly, without a transaction.
 */
using System;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Back.DML.Exceptions;

namespace IXTEREN.Back.BLL
{
    public class BoBaixa
    {
        /// <summary>
        /// Contract number, movement date, history code, user and closing flag are shared by every
        /// parcela, while NumeroParcela, ValorMovimento and TipoBaixa come from each Parcela. With
        /// three parcelas, if the third call fails, the first two are rolled back as well.
        /// </summary>
        public void BaixarParcelas(string pNumeroContrato, Parcelas pParcelas, DateTime pDataMovimento, int pHistoricoFinanceiro, int pCodigoUsuario, bool pFechamentoContabil)
        {
            DispatcherBaixa Dispatcher = new DispatcherBaixa();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();

            try
            {
                foreach (Parcela Parcela in pParcelas)
                {
                    Dispatcher.BaixarParcela(pNumeroContrato, Parcela.NumeroParcela, Parcela.ValorMovimento, pDataMovimento, Parcela.TipoBaixa, pHistoricoFinanceiro, pCodigoUsuario, pFechamentoContabil);
                }

                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                DispatcherTransacional.Rollback();

                throw new EBackOfficeBaseException(ex, "Erro durante baixa de parcelas do contrato {0} : {1}", pNumeroContrato, ex.Message);
            }

        }

        /// <summary>
        /// Batch order inside one transaction: create the temp table, write an optional log row and
        /// a staging row for each parcela, run BaixarParcelasLote once with pDifMax, then call
        /// FinalizarProcessamentoArquivo for pIDArquivo, and commit.
        /// </summary>
        public void BaixarParcelas(int pIDArquivo, DateTime pDataMovimento, int pCodigoUsuario, Parcelas pParcelas, bool pFechamentoContabil, bool pGravarLog, double pDifMax)
        {
            DispatcherBaixa Dispatcher = new DispatcherBaixa();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();

            try
            {
                // The temporary table has to exist before GravaTempPARCBXA writes into it, so this
                // step runs first.
                Dispatcher.CriarTabelaTemporariaPARCBXA();

                foreach (Parcela Parcela in pParcelas)
                {
                    // When pGravarLog is set, the log row is written before the staging row on the
                    // same dispatcher, so it is also covered by the rollback in the catch block.
                    if (pGravarLog)
                    {
                        // A Parcela whose HistoricoFinanceiroBaixa is null throws at this point,
                        // because .Codigo is read here and for the staging row, and the whole file
                        // is rolled back.
                        Dispatcher.GravaLogBaixaLote(Parcela.NumeroOperacao, Parcela.NumeroParcela, pDataMovimento, Parcela.TipoBaixa, Parcela.HistoricoFinanceiroBaixa.Codigo, Parcela.ValorMovimento, pIDArquivo, Parcela.NumeroLinha);
                    }
                    Dispatcher.GravaTempPARCBXA(Parcela.NumeroLinha, Parcela.NumeroOperacao, Parcela.NumeroParcela, pDataMovimento, Parcela.TipoBaixa, Parcela.HistoricoFinanceiroBaixa.Codigo, Parcela.ValorMovimento);
                }

                // Runs only after every parcela has been staged. Per-parcela history codes come
                // from the staged rows, whereas user, date, closing flag and pDifMax apply to the
                // whole batch.
                Dispatcher.BaixarParcelasLote(pCodigoUsuario, pDataMovimento, pFechamentoContabil, pDifMax);

                Dispatcher.FinalizarProcessamentoArquivo(pIDArquivo);
                
                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                DispatcherTransacional.Rollback();

                throw new EBackOfficeBaseException(ex, "Erro durante baixa de parcelas do arquivo {0} : {1}", pIDArquivo, ex.Message);
            }
        }

        /// <summary>
        /// Runs on a new dispatcher with no DispatcherTransacionalJD, and the boleto number is
        /// passed along with the file ID.
        /// </summary>
        public void BaixaParcelasEmpregador(int pIDArquivo, DateTime pDataMovimento, int pCodigoUsuario, int pNumeroBoleto, bool pFechamentoContabil)
        {
            new DispatcherBaixa().BaixaParcelasEmpregador(pIDArquivo, pDataMovimento, pCodigoUsuario, pNumeroBoleto, pFechamentoContabil);
        }
    }
}
