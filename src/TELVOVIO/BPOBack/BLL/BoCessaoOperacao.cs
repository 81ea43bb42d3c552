/*
 * Launches cession and repurchase batches and runs the related cession queries through
 * DispatcherCessaoOperacao. Both launch methods follow one order: register the dispatcher with a
 * DispatcherTransacionalJD, begin the transaction, create the staging table, write one row per
 * parcel, run the launch, then commit. The launch's integer result is checked only after the
 * commit, so a positive value raises an exception while the staged and launched data stays
 * committed. The query methods build a new dispatcher per call and return its result unchanged.
 */
using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using System.Data;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;
using System.Collections.Generic;

namespace TELVOVIO.BPOBack.BLL
{
    public class BoCessaoOperacao
    {

        public void LancarCessao(int pIDArquivo, string pNumeroCessao, CessaoParcelas pListaParcelas)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();

            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();
            // Records whether Commit succeeded so the catch block rolls back only an uncommitted
            // transaction; the exception thrown for a positive result after commit must not
            // trigger a Rollback.
            Boolean Commited = false;

            try
            {
                // Runs before the loop because the parcel rows are written into this table;
                // LancarCessao receives only pIDArquivo, so the staged rows are how the parcels
                // reach it.
                Dispatcher.CriarTabelaTemporariaCessaoLancamento();

                // An empty list writes no rows, but LancarCessao still runs and the transaction is
                // still committed.
                foreach (CessaoParcela Parcela in pListaParcelas)
                {
                    Dispatcher.GravarLinhaPARCCESSAO( Parcela.NumeroLinha, Parcela.NumeroCessao, Parcela.DataCessao, Parcela.NumeroContrato, Parcela.NumeroParcela, Parcela.ValorCedido);
                }

                int result = Dispatcher.LancarCessao(pIDArquivo);

                DispatcherTransacional.Commit();
                Commited = true;

                // Example: result 2 with pIDArquivo 15 throws "Arquivo processado com erros!";
                // result 2 with pIDArquivo 0 throws the lot message asking for resubmission;
                // result 0 or any negative value returns normally.
                if (result > 0)
                {
                    if (pIDArquivo > 0)
                        throw new Exception("Arquivo processado com erros!");
                    else
                        throw new Exception("Lançamento processado com erros! Lote contém parcelas Cedidas ou Liquidadas! Favor solicitar novamente!");
                }
            }
            catch (Exception ex)
            {
                // Also reached when Commit itself throws; Commited is then still false, so a
                // rollback is attempted.
                if (!Commited)
                    DispatcherTransacional.Rollback();

                throw ex;

            }
        }
        
        public void LancarRecompra(
            int pIDArquivo,
            string pNumeroCessao,
            DateTime pDataLancamento,
            CessaoParcelas pListaParcelas)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();

            DispatcherTransacional.AddDispatcher(Dispatcher);
            DispatcherTransacional.BeginTrans();
            Boolean Commited = false;

            try
            {
                // Uses its own staging table, and each row carries fewer fields than in the
                // cession launch: no cession date or ceded value.
                Dispatcher.CriarTabelaTemporariaCessaoRecompra();

                foreach (CessaoParcela Parcela in pListaParcelas)
                {
                    Dispatcher.GravarLinhaPARCRECOMPRA(Parcela.NumeroLinha, Parcela.NumeroCessao, Parcela.NumeroContrato, Parcela.NumeroParcela);
                }

                int result = Dispatcher.LancarRecompra(pIDArquivo, pDataLancamento);

                DispatcherTransacional.Commit();
                Commited = true;

                // Same post-commit check as LancarCessao, but any positive result gives the file
                // message whatever pIDArquivo is.
                if (result > 0)
                {
                    throw new Exception("Arquivo processado com erros!");
                }
            }
            catch (Exception ex)
            {
                if (!Commited)
                    DispatcherTransacional.Rollback();

                throw ex;
            }
        }

        public DataSet ConsultarResumoOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarResumoOperacoesLancamentoCessao(pNumeroCessao, pDataCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public DataSet ConsultarOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarOperacoesLancamentoCessao(pNumeroCessao, pDataCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public DataSet ConsultarPropostaLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, int pNumeroProposta, string pNumeroOperacao)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarPropostaLancamentoCessao(pNumeroCessao, pDataCessao, pNumeroProposta, pNumeroOperacao);
        }

        public DataSet ConsultarContratosCedidos(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarContratosCedidos(pNumeroCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public DataSet ConsultarParcelasCedidas(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarParcelasCedidas(pNumeroCessao, pCodigoEmpregador, pCodigoPromotora, pDataBase);
        }

        public CessaoOperacoes ConsultarCessaoOperacao(string pNumeroOperacao)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarCessaoOperacao(pNumeroOperacao);
        }

        public CessaoParcelas ConsultarCessaoParcelas(string pNumeroCessao,string pNumeroOperacao, int pNumeroSequencial)
        {
            DispatcherCessaoOperacao Dispatcher = new DispatcherCessaoOperacao();
            return Dispatcher.ConsultarCessaoParcelas(pNumeroCessao, pNumeroOperacao, pNumeroSequencial);
        }
    }
}
