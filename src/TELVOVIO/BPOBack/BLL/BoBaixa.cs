using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.Exceptions;
using Newtonsoft.Json.Linq;
using TELVOVIO.BPOBack.DML.TiposBack;
using IXTEREN.Util;
using IXTEREN.Dados;
using IXTEREN.Clientes;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Settles loan instalments through DispatcherBaixa, either for one contract or in a batch
    /// loaded from a captured file.
    /// </summary>
    public class BoBaixa
    {
        /// <summary>
        /// Método para fazer baixa de Parcelas.
        /// </summary>
        /// <param name="pNumeroContrato">Número de Contrato.</param>
        /// <param name="pParcelas">Lista das Parcelas</param>
        /// <param name="pDataMovimento">Data de Movimento</param>
        /// <param name="pHistoricoFinanceiro">Histórico Financeiro para Baixa.</param>
        /// <param name="pCodigoUsuario">Usuário que realizou Baixa.</param>
        /// <param name="pFechamentoContabil">Fechamento Contábil.</param>
        public void BaixarParcelas(string pNumeroContrato, Parcelas pParcelas, DateTime pDataMovimento, int pHistoricoFinanceiro, int pCodigoUsuario, bool pFechamentoContabil)
        {
            //Cria Dispatchers
            DispatcherBaixa Dispatcher = new DispatcherBaixa();
            // The transactional dispatcher owns the connection and transaction that every
            // registered dispatcher shares.
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();

            // Registration has to happen before BeginTrans so that each call made by Dispatcher
            // runs inside the same transaction.
            DispatcherTransacional.AddDispatcher(Dispatcher);

            //Inicia Transação
            DispatcherTransacional.BeginTrans();

            // All instalments succeed or none do: one failure rolls back the ones already settled
            // in this loop.
            try
            {
                // Instalments are settled in the order the list yields them, each with the same
                // movement date, history code, user and closing flag.
                foreach (Parcela parcela in pParcelas)
                    Dispatcher.BaixarParcela(pNumeroContrato, parcela.NumeroParcela, parcela.ValorMovimento, pDataMovimento, parcela.TipoBaixa, pHistoricoFinanceiro, pCodigoUsuario, pFechamentoContabil);

                //Confirma Transação
                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                //Desfaz Transação
                DispatcherTransacional.Rollback();
                // The original exception is kept as the inner exception, and the contract number
                // is added to the message.
                throw new EBackOfficeBaseException(ex, "Erro durante baixa de parcelas do contrato {0} : {1}", pNumeroContrato, ex.Message);
            }
        }

        /// <summary>
        /// Baixa de parcelas atráves da captura do arquivo
        /// </summary>
        /// <param name="pIDArquivo">Identificador do arquivo de baixa</param>
        /// <param name="pDataMovimento">Data do movimento</param>
        /// <param name="pCodigoUsuario">Código do usuário</param>
        public void BaixarParcelas(int pIDArquivo, DateTime pDataMovimento, int pCodigoUsuario, Parcelas pParcelas, bool pFechamentoContabil, bool pGravarLog)
        {
            //Cria Dispatchers
            DispatcherBaixa Dispatcher = new DispatcherBaixa();
            // The temporary table, the log rows, the batch settlement and the file finalisation
            // all share this one transaction.
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();

            DispatcherTransacional.AddDispatcher(Dispatcher);

            //Inicia Transação
            DispatcherTransacional.BeginTrans();

            // Order matters here: the temporary table must exist before it is filled, it must be
            // filled before the batch runs, and the file is finalised only after the batch has
            // succeeded.
            try
            {
                // Cria a tabela temporária para processamento em lote das parcelas
                Dispatcher.CriarTabelaTemporariaPARCBXA();

                // Insere as parcelas na tabela temporária
                foreach (Parcela parcela in pParcelas)
                {
                    // Grava log de todas as baixas de todos os emprestador        
                    if (pGravarLog)
                    {
                        // The log row is written inside the transaction, so a rollback also
                        // discards the log for this file.
                        Dispatcher.GravaLogBaixaLote(parcela.NumeroOperacao, parcela.NumeroParcela,
                                                      pDataMovimento, parcela.TipoBaixa, parcela.HistoricoFinanceiroBaixa.Codigo,
                                                      parcela.ValorMovimento, pIDArquivo, parcela.NumeroLinha);
                    }
                    // The line number travels with each row so that results from the batch can be
                    // tied back to the line of the source file.
                    Dispatcher.GravaTempPARCBXA(parcela.NumeroLinha, parcela.NumeroOperacao, parcela.NumeroParcela,
                                                 pDataMovimento, parcela.TipoBaixa, parcela.HistoricoFinanceiroBaixa.Codigo,
                                                 parcela.ValorMovimento);
                }

                // Baixa as parções em lote
                Dispatcher.BaixarParcelasLote(pCodigoUsuario, pDataMovimento, pFechamentoContabil);

                // Finaliza o processamento do arquivo enviado
                Dispatcher.FinalizarProcessamentoArquivo(pIDArquivo);

                //Confirma Transação
                DispatcherTransacional.Commit();

            }
            catch (Exception ex)
            {
                //Desfaz Transação
                DispatcherTransacional.Rollback();
                // If any step fails, nothing is settled and the file is not marked as finalised,
                // so the same file can be processed again.
                throw new EBackOfficeBaseException(ex, "Erro durante baixa de parcelas do arquivo {0} : {1}", pIDArquivo, ex.Message);
            }
        }

        /// <summary>
        /// Baixas das parcelas referente ao empregador.
        /// </summary>
        /// <param name="pIDArquivo">Identificador do arquivo</param>
        /// <param name="pDataMovimento">Data do movimento</param>
        /// <param name="pCodigoUsuario">Código do usuário</param>
        /// <param name="pNumeroBoleto">Número do boleto que possui as parcelas</param>
        /// <param name="pFechamentoContabil">Parâmetros de fechamento contábil </param>
        public void BaixaParcelasEmpregador(int pIDArquivo, DateTime pDataMovimento, int pCodigoUsuario, int pNumeroBoleto, bool pFechamentoContabil)
        {
            //Cria Dispatchers
            DispatcherBaixa Dispatcher = new DispatcherBaixa();

            // Baixa as parcelas em lote
            Dispatcher.BaixaParcelasEmpregador(pIDArquivo, pDataMovimento,pCodigoUsuario, pNumeroBoleto, pFechamentoContabil);
        }

    }
}
