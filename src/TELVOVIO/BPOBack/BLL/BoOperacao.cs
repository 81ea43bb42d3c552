/*
 * Business rules for operations (contracts): lookups forward to a freshly built
 * DispatcherOperacao, two lookups add current balances to their results, and three of the writes
 * group several dispatchers in one DispatcherTransacionalJD. ConsultarOperacoesRefin and
 * ConsultarOperacaoRisco both read installment balances for numbers 1 to 999 as of today's date
 * and add up each installment's SaldoCurva rounded to two decimals. The transactional methods
 * register their dispatchers, call BeginTrans, do their writes in a fixed order, then Commit, or
 * Rollback and throw again on any exception. Nothing is kept between calls; each call builds its
 * own dispatchers.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using DML;
    using DML.Exceptions;
    using DML.TiposBack;
    using System;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Has no fields, so an instance carries no state and can be created per use.
    /// </summary>
    public class BoOperacao
    {
        /// <summary>
        /// Passes the search type, value and user login through unchanged; how pTipoBusca selects
        /// the filter is decided by the dispatcher.
        /// </summary>
        public Operacoes ConsultarOperacoes(string pTipoBusca, string pValor, string pLoginUsuario)
        {
            DispatcherOperacao oDao = new DispatcherOperacao();

            return oDao.ConsultarOperacoes(pTipoBusca, pValor, pLoginUsuario);
        }

        /// <summary>
        /// Same lookup as ConsultarOperacoes, but narrowed by a proposal type instead of the user
        /// login.
        /// </summary>
        public Operacoes ConsultarOperacoesTipoProposta(string pTipoBusca, string pValor, int pTipoProposta)
        {
            DispatcherOperacao oDao = new DispatcherOperacao();

            return oDao.ConsultarOperacoesTipoProposta(pTipoBusca, pValor, pTipoProposta);
        }

        public Operacao ConsultarOperacaoDadosBasicos(string pNumeroOperacao)
        {
            DispatcherOperacao oDao = new DispatcherOperacao();

            return oDao.ConsultarOperacaoDadosBasicos(pNumeroOperacao);
        }

        /// <summary>
        /// Loads the refinancing candidates for an employer, CPF and matricula, then builds each
        /// operation's installment breakdown from today's balance. Example: an installment due
        /// yesterday with SaldoCurva 100.004 and one due next month with 200.006 give one overdue,
        /// one upcoming, and 100.00 + 200.01 = 300.01 added to SaldoOperacao.
        /// </summary>
        public OperacoesRefin ConsultarOperacoesRefin(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            DispatcherOperacao oDaoOperacao;
            DispatcherSaldo oDaoSaldo;

            oDaoOperacao = new DispatcherOperacao();
            OperacoesRefin oOperacoes = oDaoOperacao.ConsultarOperacoesRefin(pCodigoEmpregador, pCPF, pMatricula);

            // A null or empty result is returned as it came, with no balance query.
            if (oOperacoes != null && oOperacoes.Count > 0)
            {
                for (int i = 0; i < oOperacoes.Count; i++)
                {
                    oDaoSaldo = new DispatcherSaldo();

                    // Installments 1 to 999 as of today's date, the same range BoSaldo uses by
                    // default.
                    SaldoParcelas oSaldo = oDaoSaldo.ConsultarSaldoOperacao(oOperacoes[i].NumeroOperacao, DateTime.Now.Date, 1, 999);

                    // Replaces whatever list the dispatcher set, so the list holds only today's
                    // balances. The two counters and SaldoOperacao are added to, not reset, and
                    // build on any value the dispatcher returned.
                    oOperacoes[i].ParcelasRefinanciadas = new ParcelasRefin();

                    for (int k = 0; k < oSaldo.Count; k++)
                    {
                        // Strictly before today counts as overdue; an installment due today counts
                        // as still to come.
                        if (oSaldo[k].DataDeVencimento < DateTime.Now.Date)
                        {
                            oOperacoes[i].QuantidadeParcelasVencidas++;
                        }
                        else
                        {
                            oOperacoes[i].QuantidadeParcelasAVencer++;
                        }

                        oOperacoes[i].ParcelasRefinanciadas.Add(new ParcelaRefin()
                        {
                            NumeroOperacao = oSaldo[k].NumeroOperacao,
                            NumeroParcela = oSaldo[k].NumeroParcela,
                            ValorParcela = oSaldo[k].ValorParcela,
                            SaldoParcela = oSaldo[k].SaldoCurva,
                            DataDeVencimento = oSaldo[k].DataDeVencimento,
                        });

                        // Each installment is rounded before it is added, so the total can differ
                        // by cents from rounding the unrounded sum.
                        oOperacoes[i].SaldoOperacao += Math.Round(oSaldo[k].SaldoCurva, 2);
                    }
                }
            }

            return oOperacoes;
        }

        public OperacaoBenecifiarios ConsultarOperacaoBeneficiarios(string pNumeroOperacao)
        {
            DispatcherOperacao oDao = new DispatcherOperacao();

            return oDao.ConsultarOperacaoBeneficiarios(pNumeroOperacao);
        }

        /// <summary>
        /// Calls the overload with no base date; the dispatcher decides what a null date means.
        /// </summary>
        public DataSet ConsultarOperacaoRisco(string pCpf)
        {
            return ConsultarOperacaoRisco(pCpf, null);
        }

        /// <summary>
        /// Loads the risk rows for a CPF, then overwrites each row's SALDO and DIAS_ATRASO with
        /// figures from today's installment balances. pDataBase only affects the dispatcher query,
        /// not the balance date. Only the first table is changed.
        /// </summary>
        public DataSet ConsultarOperacaoRisco(string pCpf, DateTime? pDataBase)
        {
            DispatcherOperacao oDao = new DispatcherOperacao();
            
            DataSet ds = oDao.ConsultarOperacaoRisco(pCpf, pDataBase);

            BoSaldo oBo = new BoSaldo();

            // With no table or no rows the DataSet is returned untouched.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow oRow in ds.Tables[0].Rows)
                {
                    //Especifica para retornar o saldo atual, pela tela de atendimento
                    SaldoParcelas oSaldos = oBo.ConsultarSaldoOperacao(Convert.ToString(oRow["OPNROPER"]), DateTime.Now.Date, 1, 999);

                    // Rows whose balance query gives null or nothing keep the SALDO and
                    // DIAS_ATRASO values the dispatcher returned.
                    if (oSaldos != null && oSaldos.Count > 0)
                    {
                        double vSaldoOper = 0;
                        int vDiasAtraso = 0;

                        for (int j = 0; j < oSaldos.Count; j++)
                        {
                            vSaldoOper += Math.Round(oSaldos[j].SaldoCurva, 2);
                            // Keeps the largest delay over the installments, starting from 0.
                            // Example: delays 0, 15 and 45 give 45, and only negative delays give
                            // 0.
                            vDiasAtraso = oSaldos[j].DiasAtraso > vDiasAtraso ? oSaldos[j].DiasAtraso : vDiasAtraso;
                        }

                        // The first table must have SALDO and DIAS_ATRASO columns, because the
                        // DataRow indexer throws for an unknown column name.
                        oRow["SALDO"] = vSaldoOper;
                        oRow["DIAS_ATRASO"] = vDiasAtraso;
                    }
                }
            }

            return ds;
        }

        /// <summary>
        /// Passes the operation number through and returns the dispatcher's refinancing data
        /// unchanged.
        /// </summary>
        public OperacoesRefin ConsultarOperacaoDadosRefin(string pNumeroOperacao)
        {
            DispatcherOperacao oDaoOperacao = new DispatcherOperacao();
            return oDaoOperacao.ConsultarOperacaoDadosRefin(pNumeroOperacao);
        }

        /*
		 * Altera Primeiro Vencimento e Vencimentos de outras parcelas, via Tela de "Prorrogacao de Vencimento".
		 */
        public void AlterarVencimentoOperacao(string pNumeroContrato, 
                                        Parcelas pParcelas, 
                                        double pTaxaAP_am,
                                        double pTaxaNOM_am,
                                        double pTaxaCET_am,
                                        DateTime pDt1Vcto, 
                                        DateTime pDtUltVcto, 
                                        DateTime pDataMovimento,
                                        int pCodigoUsuario
            )
        {
            // Balances are read as of the movement date, installments 1 to 999, before the
            // transaction starts; each marked installment is then matched to its balance.
            BoSaldo oBoSaldo = new BoSaldo();
            Parcela oParcela;
            SaldoParcelas oSaldoParcelas = oBoSaldo.ConsultarSaldoOperacao(pNumeroContrato, pDataMovimento);

            DispatcherOperacao oDaoOperacao = new DispatcherOperacao();
            DispatcherExtratoMovimentacao oDaoExtrato = new DispatcherExtratoMovimentacao();
            DispatcherParcelas oDaoParcelas = new DispatcherParcelas();

            DispatcherTransacionalJD oTransacao;

            // Joining the three dispatchers to one transaction makes the extract entries,
            // installment changes and operation update commit or roll back together; they must be
            // added before BeginTrans.
            oTransacao = new DispatcherTransacionalJD();
            oTransacao.AddDispatcher(oDaoOperacao);
            oTransacao.AddDispatcher(oDaoExtrato);
            oTransacao.AddDispatcher(oDaoParcelas);

            oTransacao.BeginTrans();

            try
            {
                foreach (Parcela item in pParcelas)
                {
                    // Only installments marked AlteracaoDeVencimento are processed; any others in
                    // the list are skipped.
                    if (item.TipoMovimento == TipoMovimentoParcela.AlteracaoDeVencimento)
                    {
                        // Single throws if the balance has none or more than one row with this
                        // installment number; that happens inside the try, so everything rolls
                        // back.
                        SaldoParcela oSaldoParcela = oSaldoParcelas.Single(a => a.NumeroParcela == item.NumeroParcela);

                        // First extract entry reverses the current balance: each component from
                        // the balance query is posted negated, under the current control sequence.
                        // Example: SaldoPR 500 is posted as -500.
                        oDaoExtrato.IncluirExtratoMovimentacao(pDataMovimento,
                                                                pNumeroContrato,               //@OPNROPER
                                                                item.NumeroParcela,            //@PRTIPPRC
                                                                item.Controle,                 //@PRSEQPRC
                                                                0,                             //@PESSEQPES
                                                                TipoMovimentoParcela.AlteracaoDeVencimento,   //@MVTIPMOV
                                                                oSaldoParcela.SaldoPR * -1,    //@MVVLRPRC
                                                                oSaldoParcela.SaldoJR * -1,    //@MVVLRJUR
                                                                oSaldoParcela.SaldoMR * -1,     //@MVVLRMUL
                                                                oSaldoParcela.SaldoMLT * -1,    //@MVVLRMRA
                                                                oSaldoParcela.SaldoIOC * -1,     //@MVVLRIOF
                                                                oSaldoParcela.SaldoRAP * -1,     //@MVVLRRAP
                                                                0,                               //@JPCRIM
                                                                0,                               //@JPCEXC
                                                                0,                               //@JPCCTR
                                                                0,                               //@JPCMAI
                                                                0,                               //@JPCMEN
                                                                0,                  //@MVVLRJRM
                                                                0,                  //@MVVLRCPM
                                                                pCodigoUsuario,                 //@CODUSU
                                                                pDataMovimento                  //@MVDATDEB
                                                               );

                        // Moves the installment from control sequence item.Controle to
                        // item.Controle + 1 and passes the item's own amounts as the original
                        // values. It comes between the two extract entries, which both use the old
                        // sequence number.
                        oDaoParcelas.AlterarVencimentoParcela(pNumeroContrato,               //@OPNROPER
                                                                item.NumeroParcela,            //@PRTIPPRC
                                                                item.Controle,            //@PRSEQPRC Atual
                                                                item.Controle + 1,        //@PRSEQNVO Novo
                                                                pDataMovimento,           //@ITJRODTHR -- Data da operacao - Limite de Juros Remuneratórios 
                                                                0,                        //@ITJRMCOD 
                                                                pCodigoUsuario,                 //@CODUSU
                                                                item.DataDeVencimento,    //@DtVctoAtual
                                                                item.SaldoPR,             //@PRVLRPRCOri
                                                                item.SaldoJR,             //@PRVLRJURORI
                                                                item.SaldoRAP,            //@PRVLRRAPORI
                                                                item.SaldoMR,             //@PRVLRMCOORI
                                                                item.SaldoMLT,            //@PRVLRMRAORI
                                                                item.SaldoIOC,            //@PRVLRIOFORI
                                                                item.Data1JR
                                                             );

                        // Second extract entry, of type AlteracaoDeVencimento2, posts the item's
                        // amounts as positive values. Example: with SaldoPR 500 in the balance and
                        // 520 in the item, the two entries net to +20.
                        oDaoExtrato.IncluirExtratoMovimentacao(pDataMovimento,
                                                        pNumeroContrato,               //@OPNROPER
                                                        item.NumeroParcela,            //@PRTIPPRC
                                                        item.Controle,                 //@PRSEQPRC
                                                        0,                             //@PESSEQPES
                                                        TipoMovimentoParcela.AlteracaoDeVencimento2,   //@MVTIPMOV
                                                        item.SaldoPR,    //@MVVLRPRC
                                                        item.SaldoJR,    //@MVVLRJUR
                                                        item.SaldoMR,     //@MVVLRMUL
                                                        item.SaldoMLT,    //@MVVLRMRA
                                                        item.SaldoIOC,     //@MVVLRIOF
                                                        item.SaldoRAP,     //@MVVLRRAP
                                                        0,                               //@JPCRIM
                                                        0,                               //@JPCEXC
                                                        0,                               //@JPCCTR
                                                        0,                               //@JPCMAI
                                                        0,                               //@JPCMEN
                                                        0,                  //@MVVLRJRM
                                                        0,                  //@MVVLRCPM
                                                        pCodigoUsuario,                 //@CODUSU
                                                        pDataMovimento                  //@MVDATDEB
                                                       );
                    }
                }

                // The operation-level update of rates and first and last due dates runs after the
                // loop, and also when no installment was marked.
                oDaoOperacao.AlterarVencimentoOperacao(pNumeroContrato,
                                                        pTaxaAP_am,
                                                        pTaxaNOM_am,
                                                        pTaxaCET_am,
                                                        pDt1Vcto, 
                                                        pDtUltVcto,
                                                        pCodigoUsuario
                                                      );

                oTransacao.Commit();
            }
            catch (Exception ex)
            {
                // Rollback comes before the new exception is built, so no partial change stays.
                // The caller gets an EBackOfficeBaseException built from the original exception,
                // with a message starting "Erro na alteração de vencimento: ".
                oTransacao.Rollback();
                throw new EBackOfficeBaseException(ex, "Erro na alteração de vencimento: " + ex.Message);
            }
        }

        /*
        * Inclui Operacao BackOffice a partir das operacoes do LOS DOCK
        */
        public void GerarOperacaoBackOffice(Operacao pOperacao, Parcelas pParcelas)
        {
            // Creates the operation and its dependants in one transaction: the operation first,
            // then the card record, the beneficiaries and the installments.
            DispatcherOperacao oDaoOperacao = new DispatcherOperacao();
            DispatcherParcelas oDaoParcelas = new DispatcherParcelas();

            DispatcherTransacionalJD oTransacao = new DispatcherTransacionalJD();
            oTransacao.AddDispatcher(oDaoOperacao);
            oTransacao.AddDispatcher(oDaoParcelas);

            oTransacao.BeginTrans();

            try
            {
                oDaoOperacao.IncluirOperacao(pOperacao);

                // A null, empty or whitespace-only NumeroAutorizacao means no card record is
                // written.
                if (!string.IsNullOrWhiteSpace(pOperacao.NumeroAutorizacao))
                {
                    oDaoOperacao.IncluirOperacaoCartao(pOperacao);
                }

                // A null beneficiary list is skipped. A null pParcelas makes the foreach below
                // throw inside the try, which rolls back the operation already written.
                if (pOperacao.Beneficiarios != null)
                {
                    foreach (OperacaoBeneficiario ob in pOperacao.Beneficiarios)
                    {
                        oDaoOperacao.IncluirOperacaoBeneficiario(ob);
                    }
                }

                foreach (Parcela item in pParcelas)
                {                    
                    oDaoParcelas.IncluirParcela(item);
                }

                oTransacao.Commit();
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace after the
                // rollback.
                oTransacao.Rollback();
                throw;
            }
        }

        /*
        * Altera Modalidade na Operação.
        */
        public void AlterarModalidadeOperacao(string pNumeroOperacao, int pCodModalidadeAtual, int pCodModalidadeNova, int pCodigoUsuario, int pCodigoOcorrencia)
        {
            // Changes the modality and, when an occurrence code is given, logs the change in the
            // same transaction, so the log and the change commit or roll back together.
            DispatcherOperacao oDaoOperacao = new DispatcherOperacao();
            DispatcherOcorrencia oDaoOcorrencia = new DispatcherOcorrencia();

            DispatcherTransacionalJD oTransacao = new DispatcherTransacionalJD();
            oTransacao.AddDispatcher(oDaoOperacao);
            oTransacao.AddDispatcher(oDaoOcorrencia);

            oTransacao.BeginTrans();

            try
            {
                oDaoOperacao.AlterarModalidadeOperacao(pNumeroOperacao, pCodModalidadeNova, pCodigoUsuario);

                // Zero means no occurrence is logged. pCodModalidadeAtual is used only in the log
                // text, so the current modality is never checked against it.
                if (pCodigoOcorrencia != 0)
                {
                    // Logged against the whole operation (parcel 0), with the current timestamp
                    // and today's date. Example: a change from 3 to 7 gives Obs "Alteração de
                    // Modalidade. Anterior: 3. Nova: 7."
                    LancamentoOcorrencia oLancamentoOcorrencia = new LancamentoOcorrencia()
                    {
                        CodigoOcorrencia = pCodigoOcorrencia,
                        NumeroOperacao = pNumeroOperacao,
                        NumeroParcela = 0,
                        DataLancamento = DateTime.Now,
                        DataOcorrencia = DateTime.Today,
                        Obs = String.Format("Alteração de Modalidade. Anterior: {0}. Nova: {1}.", Convert.ToString(pCodModalidadeAtual), Convert.ToString(pCodModalidadeNova)),
                        CodUsu = pCodigoUsuario
                    };

                    oDaoOcorrencia.IncluirLancamentoOcor(oLancamentoOcorrencia);
                }

                oTransacao.Commit();
            }
            catch
            {
                oTransacao.Rollback();
                throw;
            }
        }


        /// <summary>
        /// Busca as operações de contratos que foram realizados via CSV e não concluíram o processo
        /// </summary>
        /// <remarks>Consulta para regularização de operações</remarks>
        public Operacoes ConsultarOperacoesRegularizar()
        {
            // Forwards to a new dispatcher and returns its result unchanged.
            return new DispatcherOperacao().ConsultarOperacoesRegularizar();
        }

        /// <summary>
        /// Atualiza o número da ADE e Operação de Averbação para a operação
        /// </summary>
        /// <remarks>Utilizado para averbação de operações</remarks>
        public void AtualizarOperacaoADEAverbConsig(string pNumeroOperacao, string pADE, string pOperAverb, string pNumeroOperConsig, string pMatricula, int pCodigoUsuario)
        {
            try
            {
                // One dispatcher call with no transaction of its own here.
                new DispatcherOperacao().AtualizarOperacaoADEAverbConsig(pNumeroOperacao, pADE, pOperAverb, pNumeroOperConsig, pMatricula, pCodigoUsuario);
            }
            catch (Exception ex)
            {
                // Any failure becomes a plain Exception whose text is the prefix plus the original
                // message; the original is not passed as its inner exception.
                throw new Exception("Erro na alteração da Operação. " + ex.Message);
            }
        }
    }
}
