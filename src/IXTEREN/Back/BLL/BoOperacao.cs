/*
 * Business rules for credit operations. Most queries pass straight through to a new
 * DispatcherOperacao, while the refinancing and risk queries add installment balances fetched for
 * each operation at today's date. Writes that touch several dispatchers register each one in a
 * DispatcherTransacionalJD before BeginTrans, make all their writes, and then commit. Any
 * exception triggers a rollback before it is rethrown or wrapped. Dispatchers are created per
 * call, so no state is shared between methods.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using static IXTEREN.Back.DML.TiposBack;
using System;
using System.Data;
using System.Linq;

namespace IXTEREN.Back.BLL
{
    public class BoOperacao
    {
        public Operacoes ConsultarOperacoes(string pTipoBusca, string pValor, string pLoginUsuario)
        {
            return new DispatcherOperacao().ConsultarOperacoes(pTipoBusca, pValor, pLoginUsuario);
        }

        public Operacoes ConsultarOperacoesTipoProposta(string pTipoBusca, string pValor, int pTipoProposta)
        {
            return new DispatcherOperacao().ConsultarOperacoesTipoProposta(pTipoBusca, pValor, pTipoProposta);
        }

        public Operacao ConsultarOperacaoDadosBasicos(string pNumeroOperacao)
        {
            return new DispatcherOperacao().ConsultarOperacaoDadosBasicos(pNumeroOperacao);
        }

        /// <summary>
        /// Fills each refinancing candidate with its installment list, its counts of overdue and
        /// upcoming installments, and its total balance.
        /// </summary>
        public OperacoesRefin ConsultarOperacoesRefin(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            DispatcherOperacao dispatcher = new DispatcherOperacao();
            OperacoesRefin opsRefin = dispatcher.ConsultarOperacoesRefin(pCodigoEmpregador, pCPF, pMatricula);

            if (opsRefin != null && opsRefin.Count > 0)
            {
                for (int i = 0; i < opsRefin.Count; i++)
                {
                    // A new DispatcherSaldo is created for each operation and queried at today's
                    // date with the fixed arguments 1 and 999, the same values
                    // ConsultarOperacaoRisco passes.
                    DispatcherSaldo dispatcherSaldo = new DispatcherSaldo();
                    SaldoParcelas saldoParcelas = dispatcherSaldo.ConsultarSaldoOperacao(opsRefin[i].NumeroOperacao, DateTime.Now.Date, 1, 999);
                    // The installment list is replaced, but the counters and SaldoOperacao are
                    // incremented on top of whatever values the dispatcher returned.
                    opsRefin[i].ParcelasRefinanciadas = new ParcelasRefin();

                    for (int j = 0; j < saldoParcelas.Count; j++)
                    { 
                        // Only dates strictly before today count as overdue, so an installment due
                        // today counts as upcoming.
                        if (saldoParcelas[j].DataDeVencimento < DateTime.Now.Date)
                        {
                            opsRefin[i].QuantidadeParcelasVencidas++;
                        }
                        else
                        {
                            opsRefin[i].QuantidadeParcelasAVencer++;
                        }

                        opsRefin[i].ParcelasRefinanciadas.Add(
                            new ParcelaRefin
                            {
                                NumeroOperacao = saldoParcelas[j].NumeroOperacao,
                                NumeroParcela = saldoParcelas[j].NumeroParcela,
                                ValorParcela = saldoParcelas[j].ValorParcela,
                                SaldoParcela = saldoParcelas[j].SaldoCurva,
                                DataDeVencimento = saldoParcelas[j].DataDeVencimento
                            }
                        );

                        // Each SaldoCurva is rounded to 2 places before it is added; 10.126 and
                        // 5.333 add as 10.13 + 5.33 = 15.46. SaldoParcela above keeps the
                        // unrounded value.
                        opsRefin[i].SaldoOperacao += Math.Round(saldoParcelas[j].SaldoCurva, 2);
                    }

                }

            }

            return opsRefin;
        }//ConsultarOperacoesRefin


        public OperacaoBeneficiarios ConsultarOperacaoBeneficiarios(string pNumeroOperacao)
        {
            return new DispatcherOperacao().ConsultarOperacaoBeneficiarios(pNumeroOperacao);
        }

        /// <summary>
        /// Overload without a base date; it passes null as pDataBase.
        /// </summary>
        public DataSet ConsultarOperacaoRisco(string pCpf)
        {
            return this.ConsultarOperacaoRisco(pCpf, null);
        }

        public DataSet ConsultarOperacaoRisco(string pCpf, DateTime? pDataBase)
        {
            DataSet set = new DispatcherOperacao().ConsultarOperacaoRisco(pCpf, pDataBase);

            // Only the first table is enriched, and its rows are changed in place in the DataSet
            // that is returned, so the SALDO and DIAS_ATRASO columns must already exist there.
            if (set.Tables.Count > 0 && set.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dataRow in set.Tables[0].Rows)
                {
                    // Balances come through BoSaldo, keyed by the OPNROPER column converted to a
                    // string.
                    SaldoParcelas saldoParcelas = new BoSaldo().ConsultarSaldoOperacao(
                        Convert.ToString(dataRow["OPNROPER"]), DateTime.Now.Date, 1, 999);

                    // Rows with no balance data keep the SALDO and DIAS_ATRASO values the query
                    // returned.
                    if (saldoParcelas != null && saldoParcelas.Count > 0)
                    {
                        double saldo = 0;
                        int diasAtraso = 0;

                        for (int i = 0; i < saldoParcelas.Count; i++)
                        {
                            saldo += Math.Round(saldoParcelas[i].SaldoCurva, 2);

                            // Keeps the largest delay; installments with 0, 15 and 40 days give
                            // 40, and because it starts at 0 a negative value never wins.
                            diasAtraso = (saldoParcelas[i].DiasAtraso > diasAtraso) ?
                                saldoParcelas[i].DiasAtraso :
                                diasAtraso;
                        }

                        dataRow["SALDO"] = saldo;
                        dataRow["DIAS_ATRASO"] = diasAtraso;
                    }

                }

            }

            return set;
        }
        
        public OperacoesRefin ConsultarOperacaoDadosRefin(string pNumeroOperacao)
        {
            return new DispatcherOperacao().ConsultarOperacaoDadosRefin(pNumeroOperacao);
        }

        /// <summary>
        /// Changes the due dates of installments marked AlteracaoDeVencimento, then updates the
        /// operation's rates and its first and last due dates, all in one transaction.
        /// </summary>
        public void AlterarVencimentoOperacao(string pNumeroContrato, Parcelas pParcelas, double pTaxaAP_am, double pTaxaNOM_am,
            double pTaxaCET_am, DateTime pDt1Vcto, DateTime pDtUltVcto, DateTime pDataMovimento, int pCodigoUsuario)
        {
            // Balances are read at the movement date before the transaction begins, and they
            // supply the old amounts written below.
            var saldoParcelas = new BoSaldo().ConsultarSaldoOperacao(pNumeroContrato, pDataMovimento);
            var dispatcherOperacao = new DispatcherOperacao();
            var dispatcherExtratoMov = new DispatcherExtratoMovimentacao();
            var dispatcherParcelas = new DispatcherParcelas();
            DispatcherTransacionalJD trans = new DispatcherTransacionalJD();
            trans.AddDispatcher(dispatcherOperacao);
            trans.AddDispatcher(dispatcherExtratoMov);
            trans.AddDispatcher(dispatcherParcelas);
            // All three dispatchers are registered before BeginTrans so that their writes share
            // the transaction.
            trans.BeginTrans();

            try
            {
                foreach (Parcela item in pParcelas)
                {
                    if (item.TipoMovimento == TipoMovimentoParcela.AlteracaoDeVencimento)
                    {
                        // Single throws if the balance list has no entry or more than one entry
                        // for this installment number, and that rolls back every write.
                        var saldoParcela = saldoParcelas.Single(a => a.NumeroParcela == item.NumeroParcela);

                        // The first statement entry carries each current balance component
                        // multiplied by -1 under the installment's current Controle.
                        dispatcherExtratoMov.IncluirExtratoMovimentacao(pDataMovimento, pNumeroContrato, item.NumeroParcela, item.Controle, 0,
                            TipoMovimentoParcela.AlteracaoDeVencimento, saldoParcela.SaldoPR * -1, saldoParcela.SaldoJR * -1, saldoParcela.SaldoMR * -1,
                            saldoParcela.SaldoMLT * -1, saldoParcela.SaldoIOC * -1, saldoParcela.SaldoRAP * -1, 0, 0, 0, 0, 0, 0, 0, pCodigoUsuario, pDataMovimento);

                        // The installment moves from Controle to Controle + 1, taking the new due
                        // date and balances from the caller's Parcela.
                        dispatcherParcelas.AlterarVencimentoParcela(pNumeroContrato, item.NumeroParcela, item.Controle,
                            item.Controle + 1, pDataMovimento, 0, pCodigoUsuario, item.DataDeVencimento, item.SaldoPR,
                            item.SaldoJR, item.SaldoRAP, item.SaldoMR, item.SaldoMLT, item.SaldoIOC, item.Data1JR);

                        // The second entry records the new balances as positive amounts under
                        // AlteracaoDeVencimento2, so the two entries pair old negated values with
                        // new ones.
                        dispatcherExtratoMov.IncluirExtratoMovimentacao(pDataMovimento, pNumeroContrato, item.NumeroParcela, item.Controle, 0,
                            TipoMovimentoParcela.AlteracaoDeVencimento2, item.SaldoPR, item.SaldoJR, item.SaldoMR, item.SaldoMLT, item.SaldoIOC, item.SaldoRAP, 0,
                            0, 0, 0, 0, 0, 0, pCodigoUsuario, pDataMovimento);
                    }
                }

                // The operation header is updated after all installments, in the same transaction.
                dispatcherOperacao.AlterarVencimentoOperacao(pNumeroContrato, pTaxaAP_am, pTaxaNOM_am,
                    pTaxaCET_am, pDt1Vcto, pDtUltVcto, pCodigoUsuario);

                trans.Commit();
            }
            catch (Exception ex)
            {
                // After the rollback the error is wrapped in EBackOfficeBaseException, with the
                // original exception passed in and its message appended.
                trans.Rollback();
                throw new EBackOfficeBaseException(ex, "Erro na alteração de vencimento: " + ex.Message);
            }

        }//AlterarVencimentoOperacao


        /// <summary>
        /// Inserts the operation, an optional card record, its beneficiaries and all of its
        /// installments in one transaction.
        /// </summary>
        public void GerarOperacaoBackOffice(Operacao pOperacao, Parcelas pParcelas)
        {
            var dispatcherOperacao = new DispatcherOperacao();
            var dispatcherParcelas = new DispatcherParcelas();
            DispatcherTransacionalJD trans = new DispatcherTransacionalJD();
            trans.AddDispatcher(dispatcherOperacao);
            trans.AddDispatcher(dispatcherParcelas);
            trans.BeginTrans();

            try
            {
                // The operation row is written before the card, beneficiary and installment rows.
                dispatcherOperacao.IncluirOperacao(pOperacao);

                // The card record is written only when NumeroAutorizacao contains non-whitespace
                // text.
                if (!string.IsNullOrWhiteSpace(pOperacao.NumeroAutorizacao))
                {
                    dispatcherOperacao.IncluirOperacaoCartao(pOperacao);
                }

                // A null Beneficiarios is skipped, and an empty one writes nothing.
                if (pOperacao.Beneficiarios != null)
                {
                    foreach (var beneficiario in pOperacao.Beneficiarios)
                    {
                        dispatcherOperacao.IncluirOperacaoBeneficiario(beneficiario);
                    }
                }

                foreach (Parcela item in pParcelas)
                {
                    dispatcherParcelas.IncluirParcela(item);
                }

                trans.Commit();
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace intact.
                trans.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Changes the operation's modality and, in the same transaction, can post an occurrence
        /// entry that records the old and new codes.
        /// </summary>
        public void AlterarModalidadeOperacao(string pNumeroOperacao, int pCodModalidadeAtual,
            int pCodModalidadeNova, int pCodigoUsuario, int pCodigoOcorrencia)
        {
            var dispatcherOperacao = new DispatcherOperacao();
            var dispatcherOcorrencia = new DispatcherOcorrencia();
            DispatcherTransacionalJD trans = new DispatcherTransacionalJD();
            trans.AddDispatcher(dispatcherOperacao);
            trans.AddDispatcher(dispatcherOcorrencia);
            trans.BeginTrans();

            try
            {
                // pCodModalidadeAtual is not sent here; it only appears in the entry text.
                dispatcherOperacao.AlterarModalidadeOperacao(pNumeroOperacao,
                    pCodModalidadeNova, pCodigoUsuario);

                // A code of 0 means no occurrence entry is posted.
                if (pCodigoOcorrencia != 0)
                {
                    // The entry is built here and passed to the dispatcher added to trans;
                    // BoOcorrencia.IncluirLancamentoOcor would use a new dispatcher instead.
                    // Modalities 3 and 7 give the text "Alteração de Modalidade. Anterior: 3.
                    // Nova: 7." with installment 0.
                    var lancOcorr = new LancamentoOcorrencia
                    {
                        CodigoOcorrencia = pCodigoOcorrencia,
                        NumeroOperacao = pNumeroOperacao,
                        NumeroParcela = 0,
                        DataLancamento = DateTime.Now,
                        DataOcorrencia = DateTime.Today,
                        Obs = string.Format("Alteração de Modalidade. Anterior: {0}. Nova: {1}."
                            , Convert.ToString(pCodModalidadeAtual), Convert.ToString(pCodModalidadeNova)),
                        CodUsu = pCodigoUsuario
                    };

                    dispatcherOcorrencia.IncluirLancamentoOcor(lancOcorr);
                }

                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }

        }//AlterarModalidadeOperacao

        public Operacoes ConsultarOperacoesRegularizar()
        {
            return new DispatcherOperacao().ConsultarOperacoesRegularizar();

        }//ConsultarOperacoesRegularizar

        public void AtualizarOperacaoADEAverbConsig(string pNumeroOperacao, string pADE, string pOperAverb, string pNumeroOperConsig, string pMatricula, string pNomeCliente,
                            string pDDD, string pFone, string pEmail, int pCodigoUsuario, int pCodigoEmpregador, int pCodigoOrgao)
        {
            try
            {
                new DispatcherOperacao().AtualizarOperacaoADEAverbConsig(pNumeroOperacao, pADE, pOperAverb, pNumeroOperConsig, pMatricula,
                    pNomeCliente, pDDD, pFone, pEmail, pCodigoUsuario, pCodigoEmpregador, pCodigoOrgao);
            }
            catch (Exception ex)
            {
                // The caller gets a plain Exception whose message is prefixed to the original one;
                // the original exception is not attached.
                throw new Exception("Erro na alteração da Operação. " + ex.Message);
            }
        }//AtualizarOperacaoADEAverbConsig
    }
}
