/*
 * Builds operations through BoOperacao.GerarOperacaoBackOffice and checks how BoOperacao,
 * BoParcela, BoSaldo and BoAquisicaoOperacao read them, change them and undo failed changes.
 * DadosOperacao inserts the supporting employer, client, modality and history rows by SQL. It also
 * supplies an Operacao whose number, proposal and client CPF all come from one BancoTeste.Numero
 * value, so DadosOperacao.Cpf reaches the client again. Amounts are fixed so results can be
 * traced: each parcel has a face of 100, PR plus JR is 85, and two parcels make the 170 financed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using IXTEREN.Util;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// Cadastros de apoio (cliente, empregador, modalidade, histórico) por SQL e operações pelo BoOperacao.
    /// Cada parcela: PR 80 + JR 5 + RAP 15 (face 100), IOC 1; uma por vencimento dado.
    /// </summary>
    internal static class DadosOperacao
    {
        /// <summary>
        /// Reference date for balances; the base date and due dates of generated operations are
        /// offsets from it.
        /// </summary>
        public static readonly DateTime DataSaldo = new DateTime(2030, 1, 1);

        public static int Modalidade(int pTipoCalculo)
        {
            // Inserts a modality with the given balance calculation type and returns its id from
            // LAST_INSERT_ID in the same command; the description embeds the type, for example
            // "Modalidade de operação 0".
            return Convert.ToInt32(BancoTeste.Valor("INSERT INTO MODALIDADE (MODESCRICAO, MOTPCALCSALDODEV) VALUES (@p0, @p1); SELECT LAST_INSERT_ID();",
                "Modalidade de operação " + pTipoCalculo, pTipoCalculo));
        }

        public static int Historico(string pDescricao, int pHistoricoVinculado)
        {
            int codigo = BancoTeste.Numero();
            // pHistoricoVinculado fills HFCODMOVLNC, linking a write-off history to its reversal
            // history; 0 links none.
            BancoTeste.Executar("INSERT INTO HISTFIN (HFCODMOV, HFDESCR, HFCODMOVLNC) VALUES (@p0, @p1, @p2)", codigo, pDescricao, pHistoricoVinculado);
            return codigo;
        }

        /// <summary>
        /// Cliente e empregador novos e a operação com as parcelas que vencem nas datas dadas.
        /// </summary>
        public static Operacao Gerar(int pModalidade, params DateTime[] pVencimentos)
        {
            Operacao operacao = Nova(pModalidade);
            // The operation and its parcels are written together, so a failure leaves neither, as
            // ParcelaRepetidaDesfazAOperacaoInteira shows.
            new BoOperacao().GerarOperacaoBackOffice(operacao, Parcelas(operacao.NumeroOperacao, pVencimentos));
            return operacao;
        }

        public static Operacao Nova(int pModalidade)
        {
            // One number serves as operation suffix, proposal, client CPF and, with an "M" prefix,
            // benefit number; the client id comes back from LAST_INSERT_ID.
            int numero = BancoTeste.Numero();
            int empregador = BancoTeste.Numero();
            BancoTeste.Executar("INSERT INTO EMPREGADOR (EMCODEMPR, EMNOMEEMP, EMLAYOUT) VALUES (@p0, @p1, 'L1')", empregador, "Empregador " + empregador);
            int cliente = Convert.ToInt32(BancoTeste.Valor("INSERT INTO CLIENTE (CLCPF, CLNOMECLI, CLNRBENEF, CLTPCONTA) VALUES (@p0, @p1, @p2, 1); SELECT LAST_INSERT_ID();",
                numero.ToString(), "Cliente " + numero, "M" + numero));
            // Base date 2 December 2029, first due date 2 March 2030 and last 1 April 2030, all
            // offsets from DataSaldo; the 170 financed equals two parcels of PR 80 plus JR 5.
            return new Operacao
            {
                NumeroOperacao = "OP-" + numero,
                NumeroProposta = numero,
                TipoProposta = TipoProposta.Nova,
                CodigoCliente = cliente,
                DataBase = DataSaldo.AddDays(-30),
                ValorFinanciado = 170,
                Prazo = 2,
                ValorParcela = 100,
                CodigoEmpregador = empregador,
                CodigoTabela = "T1",
                Data1Vcto = DataSaldo.AddDays(60),
                DataUltVcto = DataSaldo.AddDays(90),
                CodigoUsuario = 7,
                TaxaCL_AM = 2,
                CodigoModalidade = pModalidade,
                TipoOperacaoBackOffice = TipoOperacaoBackOffice.Consignado
            };
        }

        public static Parcelas Parcelas(string pNumeroOperacao, params DateTime[] pVencimentos)
        {
            Parcelas parcelas = new Parcelas();
            for (int i = 0; i < pVencimentos.Length; i++)
            {
                // Parcel numbers follow array order from 1. Every parcel gets control 1, the same
                // amounts and the same start dates 30 days before DataSaldo; only the due date
                // varies.
                parcelas.Add(new Parcela
                {
                    NumeroOperacao = pNumeroOperacao, NumeroParcela = i + 1, Controle = 1,
                    ValorPR = 80, ValorJR = 5, ValorIOC = 1, DataDeVencimento = pVencimentos[i],
                    DataDeValidadeInicio = DataSaldo.AddDays(-30), Data1JR = DataSaldo.AddDays(-30), Data2JR = DataSaldo.AddDays(-30),
                    SaldoPR = 80, SaldoJR = 5, SaldoRAP = 15, SaldoIOC = 1, CodigoUsuario = 7
                });
            }

            return parcelas;
        }

        public static string Cpf(Operacao pOperacao)
        {
            // The CPF written by Nova is the proposal number as text.
            return pOperacao.NumeroProposta.ToString();
        }
    }

    public class OperacaoTests
    {
        [Fact]
        public void GeraConsultaEAlteraCadastroDaOperacao()
        {
            BoOperacao bo = new BoOperacao();
            int modalidade = DadosOperacao.Modalidade(0);
            int outraModalidade = DadosOperacao.Modalidade(0);
            int liberacao = DadosOperacao.Historico("Liberação TED", 0);
            Operacao operacao = DadosOperacao.Nova(modalidade);
            operacao.NumeroAutorizacao = "AUT1";
            operacao.NumeroCompromisso = "CMP1";
            operacao.Beneficiarios = new OperacaoBeneficiarios
            {
                new OperacaoBeneficiario { NumeroOperacao = operacao.NumeroOperacao, TipoBeneficiario = TipoBeneficiario.Terceiro,
                    NomeBeneficiario = "Banco Quitado", CPF_CNPJ = "123", TipoConta = TipoConta.Corrente, Valor = 70,
                    DataStatus = DadosOperacao.DataSaldo, CodigoLiberacao = liberacao }
            };
            string numero = operacao.NumeroOperacao;
            string cpf = DadosOperacao.Cpf(operacao);
            // Two parcels fall on the operation's first and last due dates; the beneficiary list
            // is saved with the operation.
            bo.GerarOperacaoBackOffice(operacao, DadosOperacao.Parcelas(numero, operacao.Data1Vcto, operacao.DataUltVcto));

            // A search on the "OPERACAO" field must find exactly this operation and reach the
            // client's CPF through Cliente.DadosCliente.
            Assert.Equal(cpf, Assert.Single(bo.ConsultarOperacoes("OPERACAO", numero, "teste")).Cliente.DadosCliente.CPF);
            Assert.Contains(bo.ConsultarOperacoesTipoProposta("CPF", cpf, (int)TipoProposta.Nova), o => o.NumeroOperacao == numero);
            // The proposal type filter applies: the same CPF has no refinancing proposal.
            Assert.Empty(bo.ConsultarOperacoesTipoProposta("CPF", cpf, (int)TipoProposta.Refinanciamento));
            // The commitment number lands in OPERACAO_CARTAO, keyed by the operation number.
            Assert.Equal("CMP1", BancoTeste.Valor("SELECT OCNRCOMPROMISSO FROM OPERACAO_CARTAO WHERE OCNROPER = @p0", numero));
            OperacaoBeneficiario beneficiario = Assert.Single(bo.ConsultarOperacaoBeneficiarios(numero));
            Assert.Equal(TipoBeneficiario.Terceiro, beneficiario.TipoBeneficiario);
            // The beneficiary read back carries the description of its release history.
            Assert.Equal("Liberação TED", beneficiario.DescricaoLiberacao);

            Operacao lida = bo.ConsultarOperacaoDadosBasicos(numero);
            Assert.Equal("Empregador " + operacao.CodigoEmpregador, lida.NomeEmpregador);
            Assert.Equal("Modalidade de operação 0", lida.NomeModalidade);
            // An unliquidated operation reports Constantes.DataIndeterminada as its liquidation
            // date.
            Assert.Equal(Constantes.DataIndeterminada, lida.DataLiquidacao);
            Assert.Equal(TipoConta.Corrente, lida.Cliente.DadosBancarios.TipoConta);
            // The new operation is listed for regularisation, carrying its employer's layout L1.
            Assert.Contains(bo.ConsultarOperacoesRegularizar(), o => o.NumeroOperacao == numero && o.LayoutConsig == "L1");

            // Writes the ADE, endorsement and client data; afterwards the operation drops out of
            // the regularisation list.
            bo.AtualizarOperacaoADEAverbConsig(numero, "ADE1", "AV1", "CONS1", "MAT1", "Nome Novo", "11", "99999", "a@b.c", 7,
                operacao.CodigoEmpregador, 0);
            int ocorrencia = BancoTeste.Numero();
            bo.AlterarModalidadeOperacao(numero, modalidade, outraModalidade, 7, ocorrencia);
            // The modality change is logged under the given occurrence code, with the old and new
            // ids in the note.
            Assert.Equal(string.Format("Alteração de Modalidade. Anterior: {0}. Nova: {1}.", modalidade, outraModalidade),
                BancoTeste.Valor("SELECT OLOBS FROM OCORRENCIA_LANCAMENTO WHERE OLNROPER = @p0 AND OLCODOCORRENCIA = @p1", numero, ocorrencia));
            lida = bo.ConsultarOperacaoDadosBasicos(numero);
            Assert.Equal("ADE1", lida.ADE);
            Assert.Equal("MAT1", lida.Cliente.DadosCliente.Matricula);
            Assert.Equal("a@b.c", lida.Cliente.DadosCliente.Email);
            Assert.Equal(outraModalidade, lida.CodigoModalidade);
            Assert.DoesNotContain(bo.ConsultarOperacoesRegularizar(), o => o.NumeroOperacao == numero);
        }

        [Fact]
        public void NumeroDeOperacaoRepetidoRetorna1ENaoGravaNada()
        {
            Operacao operacao = DadosOperacao.Gerar(DadosOperacao.Modalidade(0), DadosOperacao.DataSaldo.AddDays(60));
            operacao.ValorParcela = 1;

            // Regenerating an existing number with ValorParcela 1 and two parcels is refused.
            EBackOfficeBaseException erro = Assert.Throws<EBackOfficeBaseException>(() => new BoOperacao().GerarOperacaoBackOffice(operacao,
                DadosOperacao.Parcelas(operacao.NumeroOperacao, DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90))));

            Assert.Equal("Número da Operação " + operacao.NumeroOperacao + " já existe no BackOffice!", erro.Message);
            // The stored operation keeps ValorParcela 100 and the single parcel from Gerar, so
            // nothing from the refused call was written.
            Assert.Equal(100, new BoOperacao().ConsultarOperacaoDadosBasicos(operacao.NumeroOperacao).ValorParcela);
            Assert.Single(new BoParcela().ConsultarParcelas(operacao.NumeroOperacao, 0, TipoSituacaoParcela.Todas, false));
        }

        [Fact]
        public void ParcelaRepetidaDesfazAOperacaoInteira()
        {
            Operacao operacao = DadosOperacao.Nova(DadosOperacao.Modalidade(0));
            Parcelas parcelas = DadosOperacao.Parcelas(operacao.NumeroOperacao, DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90));
            // Both parcels now carry number 1.
            parcelas[1].NumeroParcela = 1;

            // The duplicate parcel throws a plain Exception, and no trace of the operation
            // remains.
            Exception erro = Assert.Throws<Exception>(() => new BoOperacao().GerarOperacaoBackOffice(operacao, parcelas));

            Assert.Equal("Número da Parcela 1 já existe na Operação " + operacao.NumeroOperacao + "!", erro.Message);
            Assert.Null(new BoOperacao().ConsultarOperacaoDadosBasicos(operacao.NumeroOperacao));
        }

        [Fact]
        public void AlteracaoDeVencimentoGravaExtratoParcelaEOperacao()
        {
            Operacao operacao = DadosOperacao.Gerar(DadosOperacao.Modalidade(0), DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90));
            DateTime novoVencimento = DadosOperacao.DataSaldo.AddDays(75);
            Parcelas alteradas = DadosOperacao.Parcelas(operacao.NumeroOperacao, novoVencimento);
            // Only parcel 1 is replaced: it moves to 17 March 2030 with JR raised from 5 to 6.
            alteradas[0].TipoMovimento = TipoMovimentoParcela.AlteracaoDeVencimento;
            alteradas[0].SaldoJR = 6;

            // The three rates are 2.5, 2.4 and 2.6; the first reappears below as the operation's
            // TaxaAP_AM.
            new BoOperacao().AlterarVencimentoOperacao(operacao.NumeroOperacao, alteradas, 2.5, 2.4, 2.6, novoVencimento,
                operacao.DataUltVcto, DadosOperacao.DataSaldo, 7);

            // With the last flag true, parcel 1's history comes back: the old control 1 record
            // twice, under both alteration movement types, then the new control 2 record.
            Parcelas historico = new BoParcela().ConsultarParcelas(operacao.NumeroOperacao, 1, TipoSituacaoParcela.Aberta, true);
            Assert.Equal(new[] { TipoMovimentoParcela.AlteracaoDeVencimento, TipoMovimentoParcela.AlteracaoDeVencimento2, TipoMovimentoParcela.AlteracaoDeVencimento },
                historico.Select(p => p.TipoMovimento));
            Assert.Equal(new[] { 1, 1, 2 }, historico.Select(p => p.Controle));
            Assert.Equal(novoVencimento, historico[2].DataDeVencimento);
            Assert.Equal(6, historico[2].SaldoJR);
            // The movement with EXCODMOV 1 carries -5 of JR, the negative of the old JR of 5.
            Assert.Equal(-5.0, Convert.ToDouble(BancoTeste.Valor("SELECT EXVLMJR FROM EXTRATO_MOVIMENTACAO WHERE EXNROPER = @p0 AND EXCODMOV = 1", operacao.NumeroOperacao)));
            Operacao lida = new BoOperacao().ConsultarOperacaoDadosBasicos(operacao.NumeroOperacao);
            Assert.Equal(novoVencimento, lida.Data1Vcto);
            Assert.Equal(2.5, lida.TaxaAP_AM);
        }

        [Fact]
        public void AlteracaoDeVencimentoDesfazTudoQuandoUmPassoFalha()
        {
            Operacao operacao = DadosOperacao.Gerar(DadosOperacao.Modalidade(0), DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90));
            DateTime novoVencimento = DadosOperacao.DataSaldo.AddDays(75);
            Parcelas alteradas = DadosOperacao.Parcelas(operacao.NumeroOperacao, novoVencimento, novoVencimento);
            // Parcel number 99 does not exist in the operation.
            alteradas[1].NumeroParcela = 99;
            foreach (Parcela parcela in alteradas)
                parcela.TipoMovimento = TipoMovimentoParcela.AlteracaoDeVencimento;

            // A parcela 1 é gravada; a 99 não tem saldo e a alteração inteira volta.
            EBackOfficeBaseException erro = Assert.Throws<EBackOfficeBaseException>(() => new BoOperacao().AlterarVencimentoOperacao(
                operacao.NumeroOperacao, alteradas, 2.5, 2.4, 2.6, novoVencimento, operacao.DataUltVcto, DadosOperacao.DataSaldo, 7));

            Assert.StartsWith("Erro na alteração de vencimento: ", erro.Message);
            // Parcel 1 still has a single record, control 1, with its original due date, and the
            // operation's first due date is unchanged.
            Parcela parcela1 = Assert.Single(new BoParcela().ConsultarParcelas(operacao.NumeroOperacao, 1, TipoSituacaoParcela.Todas, true));
            Assert.Equal(1, parcela1.Controle);
            Assert.Equal(operacao.Data1Vcto, parcela1.DataDeVencimento);
            Assert.Equal(operacao.Data1Vcto, new BoOperacao().ConsultarOperacaoDadosBasicos(operacao.NumeroOperacao).Data1Vcto);
        }

        [Fact]
        public void RefinanciamentoERiscoSomamOsSaldosDeHoje()
        {
            BoOperacao bo = new BoOperacao();
            DateTime hoje = DateTime.Today;
            Operacao operacao = DadosOperacao.Nova(DadosOperacao.Modalidade(0));
            // Dates are relative to today: base 40 days ago, parcel 1 due 10 days ago and parcel 2
            // due in 20 days.
            operacao.DataBase = hoje.AddDays(-40);
            bo.GerarOperacaoBackOffice(operacao, DadosOperacao.Parcelas(operacao.NumeroOperacao, hoje.AddDays(-10), hoje.AddDays(20)));
            string cpf = DadosOperacao.Cpf(operacao);

            // There is one overdue and one upcoming parcel; the balance 170 is twice PR 80 plus JR
            // 5, leaving out the RAP of 15.
            OperacaoRefin candidata = Assert.Single(bo.ConsultarOperacoesRefin(operacao.CodigoEmpregador, cpf, ""));
            Assert.Equal(1, candidata.QuantidadeParcelasVencidas);
            Assert.Equal(1, candidata.QuantidadeParcelasAVencer);
            Assert.Equal(2, candidata.ParcelasEmAberto);
            Assert.Equal(170, candidata.SaldoOperacao);

            DataRow risco = Assert.Single(bo.ConsultarOperacaoRisco(cpf).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(170.0, Convert.ToDouble(risco["SALDO"]));
            // Days late count from parcel 1's due date, 10 days ago.
            Assert.Equal(10, Convert.ToInt32(risco["DIAS_ATRASO"]));

            string nova = operacao.NumeroOperacao + "R";
            int arquivo = BancoTeste.Numero();
            // Records the refinancing of the old operation into nova: one refinanced parcel of 100
            // with a balance of 85, and a confirmation of 100 for old parcel 1 under a new file.
            BancoTeste.Executar("INSERT INTO OPERACAO_REFIN (ORNROPER, ORNROPERRENEG, ORSALDO, ORQTDPARC) VALUES (@p0, @p1, 170, 2);" +
                "INSERT INTO OPERACAO_REFIN_PARCELAS (ORPNROPER, ORPNROPERRENEG, ORPNRPARC, ORPVLRPARC, ORPSLDPARC, ORPDTVCTO) VALUES (@p0, @p1, 1, 100, 85, @p2);" +
                "INSERT INTO PARCELAS_CONFIRMACAO (PCIDARQ, PCNRLINHA, PCNROPER, PCNRPARC, PCVLRCONF) VALUES (@p3, 1, @p1, 1, 100)",
                nova, operacao.NumeroOperacao, hoje.AddDays(-10), arquivo);
            OperacaoRefin refinanciada = Assert.Single(bo.ConsultarOperacaoDadosRefin(nova));
            // The refinancing read returns the CPF of the old operation's client, the balance 170
            // and the confirmed value 100.
            Assert.Equal(cpf, refinanciada.CPF);
            Assert.Equal(170, refinanciada.SaldoOperacao);
            Assert.Equal(100, Assert.Single(refinanciada.ParcelasRefinanciadas).ValorConfirmado);
        }
    }

    public class ParcelaTests
    {
        [Fact]
        public void ConsultaParcelasEmAbertoEOsTitulos()
        {
            BoParcela bo = new BoParcela();
            Operacao operacao = DadosOperacao.Gerar(DadosOperacao.Modalidade(0), DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90));
            string numero = operacao.NumeroOperacao;
            string cpf = DadosOperacao.Cpf(operacao);
            Parcelas parcelas = bo.ConsultarParcelas(numero, 0, TipoSituacaoParcela.Aberta, false);
            // The title is set on the returned object and written back only for parcel 1.
            parcelas[0].NumeroTitulo = "TIT" + numero;

            bo.AtualizarParcelasNrTit(new Parcelas { parcelas[0] });

            Assert.Equal(new[] { 1, 2 }, parcelas.Select(p => p.NumeroParcela));
            Assert.Equal(Constantes.DataIndeterminada, parcelas[0].DataLiquidacao);
            Assert.Equal(2, bo.ConsultarParcelasProrrogacaoVcto(numero).Count);
            Assert.Equal(2, bo.ConsultarParcelasAbertoCPF(cpf).Count);
            // Searches by employer, CPF and benefit number, the last being "M" plus the CPF as
            // Nova wrote it.
            Assert.Equal(2, bo.ConsultarParcelasAbertoMatricula(operacao.CodigoEmpregador, cpf, "M" + cpf).Count);
            // With no liquidated parcel the query gives null rather than an empty list; the title
            // query on Liquidada below does the same.
            Assert.Null(bo.ConsultarParcelas(numero, 0, TipoSituacaoParcela.Liquidada, false));
            // Asking for parcel 1 with Todas reads back the title just stored.
            Assert.Equal("TIT" + numero, bo.ConsultarParcelas(numero, 1, TipoSituacaoParcela.Todas, false)[0].NumeroTitulo);
            Assert.Equal(1, Assert.Single(bo.ConsultarParcelasNrTit("TIT" + numero, TipoSituacaoParcela.Aberta)).NumeroParcela);
            Assert.Null(bo.ConsultarParcelasNrTit("TIT" + numero, TipoSituacaoParcela.Liquidada));
        }

        [Fact]
        public void ConsultaParcelasLiquidadasEMovimentosParaEstornoECancelamento()
        {
            BoParcela bo = new BoParcela();
            Operacao operacao = DadosOperacao.Gerar(DadosOperacao.Modalidade(0), DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90));
            string numero = operacao.NumeroOperacao;
            int estorno = DadosOperacao.Historico("Estorno de baixa", 0);
            // baixa is created with estorno as its linked reversal history, so the reversal query
            // can name both.
            int baixa = DadosOperacao.Historico("Baixa por boleto", estorno);
            // The liquidation date falls between 1 January 2090 and 4,999 days later, varied per
            // run so the date-range queries can be checked against this row.
            DateTime liquidacao = new DateTime(2090, 1, 1).AddDays(BancoTeste.Numero() % 5000);
            // A baixa (área de movimentos) liquida a parcela 1 e grava o movimento no extrato.
            BancoTeste.Executar("UPDATE PARCELAS SET PADTLIQ = @p1, PADTPAG = @p1, PAVLRPAGO = 100, PACODHFIN = @p2 WHERE PANROPER = @p0 AND PANRPARC = 1;" +
                "INSERT INTO EXTRATO_MOVIMENTACAO (EXNROPER, EXNRPARC, EXCNTRL, EXCODMOV, EXDTMOV, EXVLRMOV, EXCODHFIN) VALUES (@p0, 1, 1, 3, @p1, 100, @p2)",
                numero, liquidacao, baixa);

            Parcela liquidada = Assert.Single(bo.ConsultarParcelasLiquidadas(numero));
            Assert.Equal(liquidacao, liquidada.DataLiquidacao);
            // DataPagamento is a string in dd/MM/yyyy form, unlike DataLiquidacao.
            Assert.Equal(liquidacao.ToString("dd/MM/yyyy"), liquidada.DataPagamento);
            Assert.Equal("Baixa por boleto", liquidada.HistoricoFinanceiroBaixa.Descricao);
            Assert.Contains(bo.ConsultarParcelasLiquidadas(liquidacao, liquidacao), p => p.NumeroOperacao == numero);
            // The CNAB240 listing for the liquidation day includes this operation with VALOR_PAGO
            // 100.
            Assert.Contains(bo.ConsultarParcelasLiquidacaoCNAB240(liquidacao, liquidacao).Tables[0].Rows.Cast<DataRow>(),
                r => (string)r["PANROPER"] == numero && Convert.ToDouble(r["VALOR_PAGO"]) == 100);
            // Parcel 2 is now the only open parcel.
            Assert.Equal(2, Assert.Single(bo.ConsultarParcelas(numero, 0, TipoSituacaoParcela.Aberta, false)).NumeroParcela);

            Parcela paraEstorno = Assert.Single(bo.ConsultarParcelasEstorno(numero));
            Assert.Equal(baixa, paraEstorno.HistoricoFinanceiroBaixa.Codigo);
            Assert.Equal("Estorno de baixa", paraEstorno.HistoricoFinanceiroEstorno.Descricao);
            Assert.Equal(100, Assert.Single(bo.ConsultarParcelasCancelamentoMovimentacao(numero, liquidacao)).ValorMovimento);
            // Movements for cancellation are looked up by exact date; the day after gives null.
            Assert.Null(bo.ConsultarParcelasCancelamentoMovimentacao(numero, liquidacao.AddDays(1)));
        }
    }

    public class SaldoTests
    {
        [Fact]
        public void SaldoPorOperacaoFaixaDeParcelasECpf()
        {
            BoSaldo bo = new BoSaldo();
            Operacao operacao = DadosOperacao.Gerar(DadosOperacao.Modalidade(0), DadosOperacao.DataSaldo.AddDays(60), DadosOperacao.DataSaldo.AddDays(90));
            string cpf = DadosOperacao.Cpf(operacao);

            SaldoParcelas saldos = bo.ConsultarSaldoOperacao(operacao.NumeroOperacao, DadosOperacao.DataSaldo.AddDays(70));
            // At day 70, parcel 1 (due on day 60) is 10 days late and parcel 2 (due on day 90) is
            // not yet due.
            Assert.Equal(new[] { 10, 0 }, saldos.Select(s => s.DiasAtraso));
            Assert.Equal(100, saldos[0].ValorParcela);
            // The last two arguments bound the parcel numbers, so 2 through 5 yields only parcel
            // 2.
            Assert.Equal(2, Assert.Single(bo.ConsultarSaldoOperacao(operacao.NumeroOperacao, DadosOperacao.DataSaldo, 2, 5)).NumeroParcela);
            Assert.Equal(2, bo.ConsultarSaldoCPF(cpf, DadosOperacao.DataSaldo, operacao.CodigoEmpregador).Count);
            // A different employer code hides the client's balances.
            Assert.Empty(bo.ConsultarSaldoCPF(cpf, DadosOperacao.DataSaldo, operacao.CodigoEmpregador + 1));
        }

        [Fact]
        public void DescontoCurvaSegueOTipoDeCalculoDaModalidade()
        {
            // Two modalities with different balance calculation types; the operation is generated
            // under padrao.
            int padrao = DadosOperacao.Modalidade((int)Modalidade.TipoCalcSaldoDev.PadraoLanlaLor);
            int desagioMensal = DadosOperacao.Modalidade((int)Modalidade.TipoCalcSaldoDev.DesagioVlrFaceTxAM);
            Operacao operacao = DadosOperacao.Gerar(padrao, DadosOperacao.DataSaldo.AddDays(60));

            // Padrão: o desconto é o RAP; a curva é PR + JR.
            SaldoParcela saldo = Assert.Single(new BoSaldo().ConsultarSaldoOperacao(operacao.NumeroOperacao, DadosOperacao.DataSaldo));
            Assert.Equal(Modalidade.TipoCalcSaldoDev.PadraoLanlaLor, saldo.TipoCalculoSaldoDevedor);
            Assert.Equal(85, saldo.SaldoCurva);
            Assert.Equal(15, saldo.DescontoCurva);

            // Deságio a 2% a.m. por 60 dias: 100 / 1,02^2 = 96,12; o desconto é a face menos a curva.
            new BoOperacao().AlterarModalidadeOperacao(operacao.NumeroOperacao, padrao, desagioMensal, 7, 0);
            saldo = Assert.Single(new BoSaldo().ConsultarSaldoOperacao(operacao.NumeroOperacao, DadosOperacao.DataSaldo));
            Assert.Equal(Modalidade.TipoCalcSaldoDev.DesagioVlrFaceTxAM, saldo.TipoCalculoSaldoDevedor);
            Assert.Equal(96.12, saldo.SaldoCurva);
            Assert.Equal(3.88, saldo.DescontoCurva);
            // The expected 2 matches the TaxaCL_AM set in DadosOperacao.Nova.
            Assert.Equal(2, saldo.TaxaDesagio);
        }
    }

    public class AquisicaoOperacaoTests
    {
        /// <summary>
        /// One acquisition line with a fixed client, dates and amounts; no parcels, proposal type
        /// or status are set here.
        /// </summary>
        private static AquisicaoOperacao Linha(int pArquivo, int pLinha, string pNumero)
        {
            return new AquisicaoOperacao
            {
                IDArquivo = pArquivo, NumeroLinha = pLinha, NumeroOperacao = pNumero,
                DadosCliente = new AquisicaoDadosCliente { CPF = "111", Nome = "Adquirido", Sexo = Sexo.Feminino, EstadoCivil = EstadoCivil.Casado },
                DataBase = DadosOperacao.DataSaldo, Data1Vcto = DadosOperacao.DataSaldo.AddDays(30), Prazo = 2, ValorParcela = 50, CodigoModalidade = 3
            };
        }

        [Fact]
        public void LancaAtualizaEConsultaOLote()
        {
            BoAquisicaoOperacao bo = new BoAquisicaoOperacao();
            int arquivo = BancoTeste.Numero();
            // The number is given with surrounding spaces; the update below sets the bare form
            // that the lote returns.
            AquisicaoOperacao comParcelas = Linha(arquivo, 1, " AQ" + arquivo + " ");
            comParcelas.TipoProposta = TipoProposta.Refinanciamento;
            comParcelas.Parcelas = new List<AquisicaoParcelas>
            {
                new AquisicaoParcelas { NumeroLinha = 1, NumeroParcela = 1, DataVencimento = DadosOperacao.DataSaldo.AddDays(30), ValorParcela = 50 },
                new AquisicaoParcelas { NumeroLinha = 1, NumeroParcela = 2, DataVencimento = DadosOperacao.DataSaldo.AddDays(60), ValorParcela = 50 }
            };

            bo.LancarAquisicaoOperacao(new AquisicaoOperacoes { comParcelas, Linha(arquivo, 2, "AQ" + arquivo + "B") });
            bo.AtualizarAquisicaoOperacao(arquivo, 1, "AQ" + arquivo, StatusProcessamento.Sucesso, "ok");

            AquisicaoOperacoes lote = bo.ConsultarAquisicaoLote(arquivo);
            Assert.Equal(2, lote.Count);
            Assert.Equal("AQ" + arquivo, lote[0].NumeroOperacao);
            Assert.Equal(StatusProcessamento.Sucesso, lote[0].StatusProcessamento);
            Assert.Equal("ok", lote[0].Observacao);
            Assert.Equal(TipoProposta.Refinanciamento, lote[0].TipoProposta);
            Assert.Equal(new[] { 1, 2 }, lote[0].Parcelas.Select(p => p.NumeroParcela));
            Assert.Equal(Sexo.Feminino, lote[1].DadosCliente.Sexo);
            Assert.Equal(EstadoCivil.Casado, lote[1].DadosCliente.EstadoCivil);
            // Fields left unset read back with defaults: no birth date gives DataIndeterminada, no
            // proposal type gives Nova, no status gives NaoProcessado and no parcels gives an
            // empty list, not null.
            Assert.Equal(Constantes.DataIndeterminada, lote[1].DadosCliente.DataDeNascimento);
            Assert.Equal(TipoProposta.Nova, lote[1].TipoProposta);
            Assert.Equal(StatusProcessamento.NaoProcessado, lote[1].StatusProcessamento);
            Assert.Empty(lote[1].Parcelas);
        }

        [Fact]
        public void EnderecoSemUFELancadoComUFVazia()
        {
            BoAquisicaoOperacao bo = new BoAquisicaoOperacao();
            int arquivo = BancoTeste.Numero();
            AquisicaoOperacao linha = Linha(arquivo, 1, "AQ" + arquivo);
            linha.DadosCliente.Endereco = new Endereco { UF = null };

            bo.LancarAquisicaoOperacao(new AquisicaoOperacoes { linha });

            // A null UF is stored and read back as an empty string.
            Assert.Equal(string.Empty, Assert.Single(bo.ConsultarAquisicaoLote(arquivo)).DadosCliente.Endereco.UF);
        }
    }
}
