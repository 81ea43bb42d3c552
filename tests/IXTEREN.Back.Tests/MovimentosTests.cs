/*
 * Runs the movement business objects against the database: write-off, reversal, movement
 * cancellation, credits to return, renegotiation and insurance. Movimento writes each contract and
 * its open parcels straight by SQL. The tests then call the business objects and read the
 * resulting columns back through Movimento.Coluna or BancoTeste.Valor. Many tests first write off
 * through Movimento.Baixar and then undo or repeat that step. They check both the restored
 * balances and the error raised on the second attempt.
 */
using System;
using System.Data;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using IXTEREN.Padrao.Exceptions;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// Contratos e parcelas de teste gravados por SQL (as procedures de operação são de outra área).
    /// </summary>
    internal static class Movimento
    {
        /// <summary>Dia útil, depois da data base das operações de teste e antes de hoje.</summary>
        public static readonly DateTime DataBaixa = new DateTime(2024, 3, 5);

        /// <summary>
        /// Cliente com o CPF dado, operação com data base 02/01/2024 e pQtd parcelas abertas de saldo 100 (PR 80 + JR 20).
        /// </summary>
        public static string NovaOperacao(int pQtd, string pCPF = null)
        {
            int cliente = BancoTeste.Numero();
            string operacao = "MV" + BancoTeste.Numero();
            // Without a CPF the client's code, as text, serves as CPF, so only tests that search
            // by CPF need to pass one.
            BancoTeste.Executar("INSERT INTO CLIENTE (CLCODCLI, CLCPF, CLNOMECLI) VALUES (@p0, @p1, 'Cliente de movimentos')", cliente, pCPF ?? cliente.ToString());
            BancoTeste.Executar("INSERT INTO OPERACAO (OPNROPER, OPCODCLI, OPDTBASE, OPQTDPARC) VALUES (@p0, @p1, '2024-01-02', @p2)", operacao, cliente, pQtd);
            // Parcel i falls due on 2 February 2024 plus i months. Parcel 1 is due on 2 March,
            // after the base date and before DataBaixa on 5 March; parcel 2 is due on 2 April.
            // Every parcel starts at control 1 with its full 80 plus 20 still open.
            for (int i = 1; i <= pQtd; i++)
                BancoTeste.Executar("INSERT INTO PARCELAS (PANROPER, PANRPARC, PACNTRL, PAVLRPR, PAVLRJR, PADTVCTO, PASLDXPR, PASLDXJR) " +
                                    "VALUES (@p0, @p1, 1, 80, 20, @p2, 80, 20)", operacao, i, new DateTime(2024, 2, 2).AddMonths(i));
            return operacao;
        }

        /// <summary>Histórico financeiro novo; pCodigoEstorno é o histórico de estorno vinculado.</summary>
        public static int NovoHistorico(int pCodigoEstorno = 0)
        {
            int codigo = BancoTeste.Numero();
            // HFCODMOVLNC stores the linked reversal history; with the default 0, the
            // missing-history warning test gets the history it needs.
            BancoTeste.Executar("INSERT INTO HISTFIN (HFCODMOV, HFDESCR, HFATIVA, HFCODMOVLNC) VALUES (@p0, 'Histórico de movimentos', 'S', @p1)", codigo, pCodigoEstorno);
            return codigo;
        }

        public static Parcela Parcela(int pNumero, double pValor, TipoMovimentoBaixa pTipo = TipoMovimentoBaixa.Liquidacao)
        {
            // Only the fields the write-off reads here are set; the type defaults to full
            // liquidation.
            return new Parcela { NumeroParcela = pNumero, ValorMovimento = pValor, TipoBaixa = pTipo };
        }

        public static object Coluna(string pColuna, string pOperacao, int pParcela)
        {
            // Returns the raw column value, so callers compare against DateTime, double or
            // DBNull.Value as the column holds; pColuna may be an expression such as PASLDXPR +
            // PASLDXJR.
            return BancoTeste.Valor("SELECT " + pColuna + " FROM PARCELAS WHERE PANROPER = @p0 AND PANRPARC = @p1", pOperacao, pParcela);
        }

        public static void Baixar(string pOperacao, int pHistorico, params Parcela[] pParcelas)
        {
            // Every parcel passed goes in a single BaixarParcelas call dated DataBaixa, so a
            // refusal of one undoes the whole call, as the refusal test shows.
            new BoBaixa().BaixarParcelas(pOperacao, new Parcelas(pParcelas.ToList()), DataBaixa, pHistorico, 7, false);
        }
    }

    public class BaixaTests
    {
        [Fact]
        public void LiquidacaoEParcialAbatemSaldoELancamExtratos()
        {
            string operacao = Movimento.NovaOperacao(2);
            int historico = Movimento.NovoHistorico();

            // Parcel 1 is paid in full with 100; parcel 2 gets a partial 30 and stays open.
            Movimento.Baixar(operacao, historico, Movimento.Parcela(1, 100), Movimento.Parcela(2, 30, TipoMovimentoBaixa.Parcial));

            Assert.Equal(Movimento.DataBaixa, Movimento.Coluna("PADTLIQ", operacao, 1));
            Assert.Equal(0.0, Movimento.Coluna("PASLDXPR + PASLDXJR", operacao, 1));
            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 2));
            // O parcial abate os juros primeiro.
            Assert.Equal(0.0, Movimento.Coluna("PASLDXJR", operacao, 2));
            // 30 paid against JR 20 and PR 80 clears the 20 of interest and takes the other 10
            // from principal, leaving PR 70.
            Assert.Equal(70.0, Movimento.Coluna("PASLDXPR", operacao, 2));
            // Only parcel 1 was liquidated, so the operation's liquidated-parcel counter is 1.
            Assert.Equal(1, BancoTeste.Valor("SELECT OPPARCLIQ FROM OPERACAO WHERE OPNROPER = @p0", operacao));
            // Both movements post under the write-off history: 100 + 30 = 130.
            Assert.Equal(130.0, BancoTeste.Valor("SELECT SUM(EFVLRMOV) FROM EXTRATO_FINANCEIRO WHERE EFNROPER = @p0 AND EFCODHFIN = @p1", operacao, historico));
        }

        [Fact]
        public void ParcelaRecusadaDesfazOLoteEParcelaLiquidadaERecusada()
        {
            string operacao = Movimento.NovaOperacao(2);
            int historico = Movimento.NovoHistorico();

            // 99.99 is 0.01 short of parcel 2's balance of 100, which full liquidation refuses.
            EBackOfficeBaseException erro = Assert.Throws<EBackOfficeBaseException>(() =>
                Movimento.Baixar(operacao, historico, Movimento.Parcela(1, 100), Movimento.Parcela(2, 99.99)));
            Assert.Contains("Erro na baixa da parcela 2. Valor do Pagamento é inferior ao Saldo Devedor da Parcela!", erro.Message);
            // Parcel 1 came first in the same call yet stays open and no movement row exists, so
            // the whole batch was undone.
            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 1));
            // COUNT(*) comes back as a long, hence 0L.
            Assert.Equal(0L, BancoTeste.Valor("SELECT COUNT(*) FROM EXTRATO_MOVIMENTACAO WHERE EXNROPER = @p0", operacao));

            Movimento.Baixar(operacao, historico, Movimento.Parcela(1, 100));
            // Writing off an already liquidated parcel is refused with its number in the message.
            erro = Assert.Throws<EBackOfficeBaseException>(() => Movimento.Baixar(operacao, historico, Movimento.Parcela(1, 100)));
            Assert.Contains("Erro na baixa da parcela 1. Parcela está liquidada!", erro.Message);
        }

        [Fact]
        public void BaixaPorEmpregadorLiquidaSoAsConfirmadas()
        {
            string operacao = Movimento.NovaOperacao(2);
            int arquivo = BancoTeste.Numero();
            BancoTeste.Executar("INSERT INTO PARCELAS_CONFIRMACAO (PCIDARQ, PCNRLINHA, PCNROPER, PCNRPARC, PCTPMOV, PCTPSIT, PCVLRCONF) " +
                                "VALUES (@p0, 1, @p1, 1, 'T', 'C', 100), (@p0, 2, @p1, 2, 'T', 'N', 100)", arquivo, operacao);

            new BoBaixa().BaixaParcelasEmpregador(arquivo, Movimento.DataBaixa, 7, 0, false);

            // Only the parcel whose confirmation row has situation 'C' is liquidated.
            Assert.Equal(Movimento.DataBaixa, Movimento.Coluna("PADTLIQ", operacao, 1));
            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 2));
        }

        [Fact]
        public void BaixaPorArquivoParaNoTSqlDaTabelaTemporaria()
        {
            // CriarTabelaTemporariaPARCBXA envia T-SQL do SQL Server (#PARCELA_BXA), que o MariaDB não executa.
            string operacao = Movimento.NovaOperacao(1);
            Parcela parcela = Movimento.Parcela(1, 100);
            parcela.NumeroOperacao = operacao;
            parcela.HistoricoFinanceiroBaixa = new HistoricoFinanceiro { Codigo = Movimento.NovoHistorico() };

            EBackOfficeBaseException erro = Assert.Throws<EBackOfficeBaseException>(() =>
                new BoBaixa().BaixarParcelas(BancoTeste.Numero(), Movimento.DataBaixa, 7, new Parcelas { parcela }, false, true, 0));
            // The database error is kept as the inner exception of EBackOfficeBaseException, and
            // the parcel remains open.
            Assert.IsType<MySqlConnector.MySqlException>(erro.InnerException);
            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 1));
        }
    }

    public class EstornoTests
    {
        [Fact]
        public void EstornoDaParcelaDevolveSaldoESemBaixaERecusado()
        {
            string operacao = Movimento.NovaOperacao(1);
            Movimento.Baixar(operacao, Movimento.NovoHistorico(), Movimento.Parcela(1, 100));
            Parcela parcela = new Parcela { NumeroParcela = 1, HistoricoFinanceiroEstorno = new HistoricoFinanceiro { Codigo = Movimento.NovoHistorico() } };
            BoEstornoParcela bo = new BoEstornoParcela();

            // The reversal is dated one day after the write-off and uses its own history as the
            // reversal history.
            bo.EstornarParcelas(operacao, new Parcelas { parcela }, Movimento.DataBaixa.AddDays(1), 7, false);

            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 1));
            Assert.Equal(100.0, Movimento.Coluna("PASLDXPR + PASLDXJR", operacao, 1));
            // OPPARCLIQ comes back as an int, unlike the long from COUNT(*); after the reversal it
            // is 0 again.
            Assert.Equal(0, BancoTeste.Valor("SELECT OPPARCLIQ FROM OPERACAO WHERE OPNROPER = @p0", operacao));
            // A second reversal of the same parcel finds no write-off left and throws a plain
            // Exception, not EBackOfficeBaseException.
            Exception erro = Assert.Throws<Exception>(() => bo.EstornarParcelas(operacao, new Parcelas { parcela }, Movimento.DataBaixa.AddDays(1), 7, false));
            Assert.Equal("Erro no Estorno da parcela 1. Parcela não possui baixa a estornar!", erro.Message);
        }

        [Fact]
        public void EstornoNaoFicaNaConsultaDeParcelasAEstornar()
        {
            string operacao = Movimento.NovaOperacao(2);
            Movimento.Baixar(operacao, Movimento.NovoHistorico(), Movimento.Parcela(1, 100), Movimento.Parcela(2, 100));
            int estorno = Movimento.NovoHistorico();
            Parcelas parcelas = new Parcelas();
            for (int i = 1; i <= 2; i++)
                parcelas.Add(new Parcela { NumeroParcela = i, HistoricoFinanceiroEstorno = new HistoricoFinanceiro { Codigo = estorno } });

            new BoEstornoParcela().EstornarParcelas(operacao, parcelas, Movimento.DataBaixa.AddDays(1), 7, false);

            // Once every written-off parcel is reversed, the reversal query gives null rather than
            // an empty list.
            Assert.Null(new BoParcela().ConsultarParcelasEstorno(operacao));
        }

        [Fact]
        public void EstornoDaOperacaoLancaEstornoCancelaSeguroEDepoisERecusado()
        {
            string operacao = Movimento.NovaOperacao(1);
            int estorno = Movimento.NovoHistorico();
            // The release history is linked to estorno, so the operation reversal has a reversal
            // history under which to post the beneficiary's 500.
            BancoTeste.Executar("INSERT INTO OPERACAO_BENEFICIARIO (OBNROPER, OBCNTRL, OBVALOR, OBCODLIB) VALUES (@p0, 1, 500, @p1)", operacao, Movimento.NovoHistorico(estorno));
            BancoTeste.Executar("INSERT INTO SEGURO (SGNROPER, SGSTATUS) VALUES (@p0, 'A')", operacao);
            BoEstornoOperacao bo = new BoEstornoOperacao();

            // PermiteEstornoOperacao returns true here; in the refused cases below it throws
            // instead of returning false.
            Assert.True(bo.PermiteEstornoOperacao(operacao, Movimento.DataBaixa, false));
            bo.EstornarOperacao(operacao, Movimento.DataBaixa, 7, 0);

            Assert.Equal("S", BancoTeste.Valor("SELECT OPESTORNO FROM OPERACAO WHERE OPNROPER = @p0", operacao));
            Assert.Equal(500.0, BancoTeste.Valor("SELECT EFVLRMOV FROM EXTRATO_FINANCEIRO WHERE EFNROPER = @p0 AND EFCODHFIN = @p1", operacao, estorno));
            Assert.Equal("C", BancoTeste.Valor("SELECT SGSTATUS FROM SEGURO WHERE SGNROPER = @p0", operacao));
            // Repeating the check on a reversed operation gives a warning, and an operation number
            // never inserted gives NotFoundException.
            MsgWarningException aviso = Assert.Throws<MsgWarningException>(() => bo.PermiteEstornoOperacao(operacao, Movimento.DataBaixa, false));
            Assert.Equal("Operação já estornada!", aviso.Message);
            Assert.Throws<NotFoundException>(() => bo.PermiteEstornoOperacao("MVX" + BancoTeste.Numero(), Movimento.DataBaixa, false));
        }

        [Fact]
        public void SemHistoricoDeEstornoAvisaParaParametrizar()
        {
            string operacao = Movimento.NovaOperacao(1);
            int liberacao = Movimento.NovoHistorico();
            // The release history has no linked reversal history, which is what raises the
            // warning.
            BancoTeste.Executar("INSERT INTO OPERACAO_BENEFICIARIO (OBNROPER, OBCNTRL, OBVALOR, OBCODLIB) VALUES (@p0, 1, 500, @p1)", operacao, liberacao);

            MsgWarningException aviso = Assert.Throws<MsgWarningException>(() => new BoEstornoOperacao().PermiteEstornoOperacao(operacao, Movimento.DataBaixa, false));
            Assert.Contains("Não existe histórico financeiro de estorno para o histórico de liberação " + liberacao, aviso.Message);
            Assert.EndsWith("Favor parametrizar em Tabelas > Histórico Financeiro", aviso.Message);
        }
    }

    public class CancelamentoMovimentacaoTests
    {
        [Fact]
        public void CancelamentoDesfazABaixaESoUmaVez()
        {
            string operacao = Movimento.NovaOperacao(1);
            Movimento.Baixar(operacao, Movimento.NovoHistorico(), Movimento.Parcela(1, 100));
            // The movement to cancel is identified by parcel number plus the control read from the
            // parcel after the write-off.
            Parcela movimento = new Parcela { NumeroParcela = 1, Controle = Convert.ToInt32(Movimento.Coluna("PACNTRL", operacao, 1)) };
            BoCancelamentoMovimentacao bo = new BoCancelamentoMovimentacao();

            bo.CancelarMovimentoParcelas(operacao, new Parcelas { movimento }, "Pago em duplicidade", 7, false);

            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 1));
            Assert.Equal(100.0, Movimento.Coluna("PASLDXPR + PASLDXJR", operacao, 1));
            // The cancelled movement keeps its row, flagged with EXCANCELADO 'S' and carrying the
            // reason given.
            Assert.Equal("Pago em duplicidade", BancoTeste.Valor("SELECT EXMOTIVO FROM EXTRATO_MOVIMENTACAO WHERE EXNROPER = @p0 AND EXCANCELADO = 'S'", operacao));
            // No financial statement row remains for the operation.
            Assert.Equal(0L, BancoTeste.Valor("SELECT COUNT(*) FROM EXTRATO_FINANCEIRO WHERE EFNROPER = @p0", operacao));
            Exception erro = Assert.Throws<Exception>(() => bo.CancelarMovimentoParcelas(operacao, new Parcelas { movimento }, "De novo", 7, false));
            // Cancelling again finds no active movement for that control and throws a plain
            // Exception.
            Assert.Equal("Erro no Cancelamento de Movimentação da parcela 1. Movimentação não localizada!", erro.Message);
        }

        [Fact]
        public void CancelarOParcialDeParcelaLiquidadaReabreAOperacao()
        {
            string operacao = Movimento.NovaOperacao(1);
            int historico = Movimento.NovoHistorico();
            Movimento.Baixar(operacao, historico, Movimento.Parcela(1, 30, TipoMovimentoBaixa.Parcial));
            // The balance runs 100, then 70 after the partial 30, then 0 after the 71 payment,
            // which liquidates the parcel.
            Movimento.Baixar(operacao, historico, Movimento.Parcela(1, 71));

            new BoCancelamentoMovimentacao().CancelarMovimentoParcelas(operacao, new Parcelas { new Parcela { NumeroParcela = 1, Controle = 2 } }, "Parcial indevido", 7, false);

            // Cancelling control 2 brings the balance back to 30, the partial's amount, and
            // reopens both the parcel and the operation.
            Assert.Equal(30.0, Movimento.Coluna("PASLDXPR + PASLDXJR", operacao, 1));
            Assert.Equal(DBNull.Value, Movimento.Coluna("PADTLIQ", operacao, 1));
            Assert.Equal(0, BancoTeste.Valor("SELECT OPPARCLIQ FROM OPERACAO WHERE OPNROPER = @p0", operacao));
            Assert.Equal(DBNull.Value, BancoTeste.Valor("SELECT OPDTLIQ FROM OPERACAO WHERE OPNROPER = @p0", operacao));
        }
    }

    public class CreditosDevolverTests
    {
        [Fact]
        public void IncluiListaEDevolveComLancamentoNoExtrato()
        {
            string cpf = "MV" + BancoTeste.Numero();
            string operacao = Movimento.NovaOperacao(1, cpf);
            int historico = Movimento.NovoHistorico();
            BoCreditosDevolver bo = new BoCreditosDevolver();

            bo.IncluirCreditoDevolver(operacao, 1, 12.5, Movimento.DataBaixa, DateTime.MinValue, StatusCreditosDevolver.Pendente, "Pago a maior", "EXT1", 7);
            // An empty operation and MinValue dates leave those filters off, so the CPF alone
            // selects the single pending credit.
            DataRow credito = bo.ConsultarCreditosDevolverLista("", cpf, DateTime.MinValue, DateTime.MinValue, StatusCreditosDevolver.Pendente).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(12.5, credito["CDVLRMOV"]);

            // The credit's control from the list row identifies it. The return time carries 10
            // hours, yet the statement row below is dated DataBaixa, so only the date part is
            // stored.
            bo.AlterarStatusCreditoDevolver(operacao, 1, Convert.ToInt32(credito["CDCNTRL"]), historico, 12.5, Movimento.DataBaixa.AddHours(10), 7, StatusCreditosDevolver.Devolvido);

            // With DataBaixa as both bounds, the credit has moved from the pending list to the
            // returned list.
            Assert.Empty(bo.ConsultarCreditosDevolverLista(operacao, "", Movimento.DataBaixa, Movimento.DataBaixa, StatusCreditosDevolver.Pendente).Tables[0].Rows);
            Assert.Single(bo.ConsultarCreditosDevolverLista(operacao, "", Movimento.DataBaixa, Movimento.DataBaixa, StatusCreditosDevolver.Devolvido).Tables[0].Rows);
            Assert.Equal(Movimento.DataBaixa, BancoTeste.Valor("SELECT EFDTMOV FROM EXTRATO_FINANCEIRO WHERE EFNROPER = @p0 AND EFCNTRL = 99 AND EFCODHFIN = @p1", operacao, historico));
        }
    }

    public class RenegociacaoTests
    {
        [Fact]
        public void IncluiConsultaListaEMudaStatus()
        {
            string cpf = "MV" + BancoTeste.Numero();
            string operacao = Movimento.NovaOperacao(2, cpf);
            string chave = "PK" + BancoTeste.Numero();
            DateTime vencimento = new DateTime(2024, 4, 10);
            BoRenegociacao bo = new BoRenegociacao();

            // The renegotiation is worth 180, the sum of the two 90 parcels, and belongs to
            // proposal 55 under key chave.
            bo.IncluirRenegociacao(operacao, chave, Movimento.DataBaixa, vencimento, "34191", "http://qr", 180, new Parcelas { Movimento.Parcela(1, 90), Movimento.Parcela(2, 90) }, 55);

            OperacaoRenegociacao reneg = bo.ConsultarRenegociacao(chave);
            Assert.Equal(operacao, reneg.NumeroOperacao);
            Assert.Equal(55, reneg.NumeroProposta);
            Assert.Equal(StatusReneg.Criada, reneg.Status);
            Assert.Equal(180, reneg.ValorRenegociacao);
            Assert.Equal(2L, BancoTeste.Valor("SELECT COUNT(*) FROM RENEG_PARCELAS WHERE RPID = @p0", reneg.ID));
            // A renegotiation in Criada status counts as open for the client's CPF; once Cancelada
            // it no longer does.
            Assert.True(bo.ExisteRenegEmAberto(cpf));
            Assert.Single(bo.ConsultarRenegociacaoLista(operacao, vencimento, vencimento, StatusReneg.Criada).Tables[0].Rows);

            bo.AlterarStatusRenegociacao(chave, Movimento.DataBaixa, StatusReneg.Cancelada);

            Assert.Equal(StatusReneg.Cancelada, bo.ConsultarRenegociacao(chave).Status);
            Assert.False(bo.ExisteRenegEmAberto(cpf));
            // With MinValue dates the list filters only by operation and status, and no Criada row
            // is left.
            Assert.Empty(bo.ConsultarRenegociacaoLista(operacao, DateTime.MinValue, DateTime.MinValue, StatusReneg.Criada).Tables[0].Rows);
        }
    }

    public class SeguroTests
    {
        [Fact]
        public void ProrrogaAteOUltimoVencimentoECancela()
        {
            string operacao = Movimento.NovaOperacao(3);
            // The insurance starts with its end on 2 March 2024, the first parcel's due date.
            BancoTeste.Executar("INSERT INTO SEGURO (SGNROPER, SGSTATUS, SGDTFIM) VALUES (@p0, 'A', '2024-03-02')", operacao);
            BoSeguro bo = new BoSeguro();

            Assert.Contains(operacao, bo.ConsultarSegurosAtivos());
            bo.ProrrogarSeguro(operacao);
            // The extension moves the end to 2 May 2024, the due date of parcel 3, the last one.
            Assert.Equal(new DateTime(2024, 5, 2), BancoTeste.Valor("SELECT SGDTFIM FROM SEGURO WHERE SGNROPER = @p0", operacao));

            bo.CancelarSeguro(operacao, Movimento.DataBaixa, 7, 0);

            Assert.DoesNotContain(operacao, bo.ConsultarSegurosAtivos());
            // Cancelling records DataBaixa as the cancellation date and drops the operation from
            // the active list.
            Assert.Equal(Movimento.DataBaixa, BancoTeste.Valor("SELECT SGDTCANC FROM SEGURO WHERE SGNROPER = @p0", operacao));
        }
    }
}
