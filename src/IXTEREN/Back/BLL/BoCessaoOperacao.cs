/*
 * Runs cessão and recompra of parcelas, plus read-only queries. Both write flows follow the same
 * steps on one transaction: create a temporary table, write one staging row per parcela, call one
 * dispatcher method that processes the batch and returns a count, then commit. The count is
 * checked only after commit, so a positive value raises an exception even though the work stays
 * committed. The Efetivado flag keeps the catch block from calling Rollback after Commit. The
 * query methods forward their filters to DispatcherCessaoOperacao and return DataSets or
 * collections unchanged.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoCessaoOperacao
    {
        /// <summary>
        /// Each staging row takes its cessão number, date, contract, parcela and ceded value from
        /// the CessaoParcela itself.
        /// </summary>
        public void LancarCessao(int pIDArquivo, string pNumeroCessao, CessaoParcelas pListaParcelas)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();
            bool Efetivado = false;

            try
            {
                // The temporary table has to exist before GravarLinhaPARCCESSAO writes the staging
                // rows.
                Dispatcher.CriarTabelaTemporariaCessaoLancamento();

                foreach (CessaoParcela Parcela in pListaParcelas)
                {
                    Dispatcher.GravarLinhaPARCCESSAO(Parcela.NumeroLinha, Parcela.NumeroCessao, Parcela.DataCessao, Parcela.NumeroContrato, Parcela.NumeroParcela, Parcela.ValorCedido);
                }

                // QtdRegistros is the count returned by the batch step for this file. For example,
                // if it is 3, the commit still happens, and the caller then receives the file
                // error message when pIDArquivo > 0, or the lote message otherwise.
                int QtdRegistros = Dispatcher.LancarCessao(pIDArquivo);

                DispatcherTransacional.Commit();
                // Set immediately after Commit, so that the exceptions thrown below are not
                // followed by a Rollback.
                Efetivado = true;

                if (QtdRegistros > 0)
                {
                    // A pIDArquivo above 0 selects the file message; 0 or a negative value selects
                    // the message about parcelas that are already cedidas or liquidadas.
                    if (pIDArquivo > 0)
                    {
                        throw new Exception("Arquivo processado com erros!");
                    }
                    throw new Exception("Lançamento processado com erros! Lote contém parcelas Cedidas ou Liquidadas! Favor solicitar novamente!");
                }
            }
            catch (Exception ex)
            {
                // Rolls back only failures raised before Commit. Exceptions raised for
                // QtdRegistros > 0 leave the committed data in place.
                if (!Efetivado)
                {
                    DispatcherTransacional.Rollback();
                }

                throw ex;

            }
        }

        /// <summary>
        /// Follows the same staged pattern as LancarCessao, but with its own temporary table.
        /// Staging rows carry only line, cessão, contract and parcela, while pDataLancamento is
        /// supplied once to the batch step.
        /// </summary>
        public void LancarRecompra(int pIDArquivo, string pNumeroCessao, DateTime pDataLancamento, CessaoParcelas pListaParcelas)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();
            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();
            bool Efetivado = false;

            try
            {
                Dispatcher.CriarTabelaTemporariaCessaoRecompra();

                foreach (CessaoParcela Parcela in pListaParcelas)
                {
                    Dispatcher.GravarLinhaPARCRECOMPRA(Parcela.NumeroLinha, Parcela.NumeroCessao, Parcela.NumeroContrato, Parcela.NumeroParcela);
                }

                int QtdRegistros = Dispatcher.LancarRecompra(pIDArquivo, pDataLancamento);

                DispatcherTransacional.Commit();
                Efetivado = true;

                // Any positive count yields the same file message whatever the value of
                // pIDArquivo.
                if (QtdRegistros > 0)
                {
                    throw new Exception("Arquivo processado com erros!");
                }
            }
            catch (Exception ex)
            {
                // As in LancarCessao, Rollback is skipped once Efetivado is true.
                if (!Efetivado)
                {
                    DispatcherTransacional.Rollback();
                }

                throw ex;

            }

        }

        /// <summary>
        /// Both int lists are forwarded as given; this method does no handling for null or empty
        /// lists.
        /// </summary>
        public DataSet ConsultarResumoOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
        {
            return new DispatcherCessaoOperacao().ConsultarResumoOperacoesLancamentoCessao(pNumeroCessao, pDataCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public DataSet ConsultarOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
        {
            return new DispatcherCessaoOperacao().ConsultarOperacoesLancamentoCessao(pNumeroCessao, pDataCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public DataSet ConsultarPropostaLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, int pNumeroProposta, string pNumeroOperacao)
        {
            return new DispatcherCessaoOperacao().ConsultarPropostaLancamentoCessao(pNumeroCessao, pDataCessao, pNumeroProposta, pNumeroOperacao);
        }

        /// <summary>
        /// Here pCodigoPromotora is a single int, while pCodigoEmpregador remains a list.
        /// </summary>
        public DataSet ConsultarContratosCedidos(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
        {
            return new DispatcherCessaoOperacao().ConsultarContratosCedidos(pNumeroCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public DataSet ConsultarParcelasCedidas(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
        {
            return new DispatcherCessaoOperacao().ConsultarParcelasCedidas(pNumeroCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public CessaoOperacoes ConsultarCessaoOperacao(string pNumeroOperacao)
        {
            return new DispatcherCessaoOperacao().ConsultarCessaoOperacao(pNumeroOperacao);
        }

        /// <summary>
        /// Filters by cessão number, operation number and sequence, passed unchanged to the
        /// dispatcher.
        /// </summary>
        public CessaoParcelas ConsultarCessaoParcelas(string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial)
        {
            return new DispatcherCessaoOperacao().ConsultarCessaoParcelas(pNumeroCessao, pNumeroOperacao, pNumeroSequencial);
        }
    }
}
