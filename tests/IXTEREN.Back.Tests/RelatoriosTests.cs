/*
 * Integration tests for the report queries in BoRelatorios and the remittance queries in
 * BoRemessa3044Backoffice and BoRemessaConsignacao, all run against the database that BancoTeste
 * writes to. Montar seeds one scenario whose keys, codes and base date come from a fresh
 * BancoTeste.Numero(). Each report is then called with that scenario's employer list, FIDC,
 * cession and dates. Linhas and Unica pick the expected rows out of the returned DataSet, and both
 * fail unless it holds exactly one table. The RemessasTests seed their own minimal rows with the
 * same unique-number and base-date scheme.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Back.BLL;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// Each test seeds its own rows under new keys, so the assertions hold even when the database
    /// already has rows from earlier runs.
    /// </summary>
    public class RelatoriosTests
    {
        /// <summary>
        /// Um empregador e um cliente únicos; duas operações na data base: OP1 (compra de dívida, 3 parcelas: a 1ª liquidada,
        /// a 2ª cedida, a 3ª em aberto) e OP2 (refin, liquidada); extratos, cessão (MCC e VortX), ocorrência, seguro e Dock.
        /// </summary>
        private sealed class Cenario
        {
            public int Chave, Empregador, Fidc, Ocorrencia;
            /// <summary>
            /// The operation and cession numbers carry the unique number after a fixed prefix, and
            /// Cpf is that number as text, so none of them collides with another scenario's rows.
            /// </summary>
            public string Op1, Op2, Cessao, Cpf;
            /// <summary>
            /// Base is 1950-01-01 plus n mod 24000 days; for example, n = 24005 gives 1950-01-06.
            /// Every seeded date is an offset from it.
            /// </summary>
            public DateTime Base;
            /// <summary>
            /// Builds a new one-element list on each read, because every report takes a list of
            /// employer codes.
            /// </summary>
            public List<int> Empregadores => new List<int> { Empregador };
        }

        /// <summary>
        /// Seeds every table the reports read and returns the keys the assertions filter on. It
        /// must run before any report call in a test.
        /// </summary>
        private static Cenario Montar()
        {
            int n = BancoTeste.Numero();
            Cenario c = new Cenario
            {
                Chave = n, Empregador = n, Op1 = "RL1" + n, Op2 = "RL2" + n, Cessao = "RLC" + n, Cpf = n.ToString(),
                Base = new DateTime(1950, 1, 1).AddDays(n % 24000)
            };
            DateTime b = c.Base;
            BancoTeste.Executar("INSERT INTO EMPREGADOR (EMCODEMPR, EMNOMEEMP) VALUES (@p0, @p1)", n, "Empregador " + n);
            // The client id comes back from LAST_INSERT_ID and is used as OPCODCLI for both
            // operations.
            object cliente = BancoTeste.Valor("INSERT INTO CLIENTE (CLCPF, CLNOMECLI) VALUES (@p0, 'Cliente'); SELECT LAST_INSERT_ID()", c.Cpf);
            // The financed value is derived as requested + 100 and the net value as requested -
            // 100, so OP1's 1000 gives 1100 and 900. Both operations declare 3 installments.
            string operacao = "INSERT INTO OPERACAO (OPNROPER, OPTPPROP, OPCODCLI, OPDTBASE, OPVLRSOL, OPVLRFIN, OPVLRLIQ, OPQTDPARC, " +
                              "OPCODEMPR, OPDTLIQ) VALUES (@p0, @p1, @p2, @p3, @p4, @p4 + 100, @p4 - 100, 3, @p5, @p6)";
            // OP1 gets a null OPDTLIQ, so it stays open; this is why it shows up in the active and
            // portfolio reports.
            BancoTeste.Executar(operacao, c.Op1, (int)TipoProposta.CompraDivida, cliente, b, 1000.0, n, null);
            // OP2 is settled 5 days after the base date, and ObterOperacoesFinalizadas is queried
            // on exactly that day.
            BancoTeste.Executar(operacao, c.Op2, (int)TipoProposta.Refinanciamento, cliente, b, 500.0, n, b.AddDays(5));
            // Every installment has 400 principal and 100 interest. The two open ones therefore
            // add up to 2 × 500 = 1000, the VLRCARTEIRA asserted for the portfolio position.
            string parcela = "INSERT INTO PARCELAS (PANROPER, PANRPARC, PAVLRPR, PAVLRJR, PADTVCTO, PADTLIQ) VALUES (@p0, @p1, 400, 100, @p2, @p3)";
            // Installment 1 is due and paid on day 30, so it is left out of the collection and
            // open-installment counts.
            BancoTeste.Executar(parcela, c.Op1, 1, b.AddDays(30), b.AddDays(30));
            // Installment 2 is due on day 60 and stays open; it is the installment that gets
            // ceded.
            BancoTeste.Executar(parcela, c.Op1, 2, b.AddDays(60), null);
            // Installment 3 is due on day 75, which is still before the day-90 reference date.
            // Both open installments therefore count as overdue there.
            BancoTeste.Executar(parcela, c.Op1, 3, b.AddDays(75), null);
            // Both statement rows record the 500 payment of installment 1 on its payment date.
            BancoTeste.Executar("INSERT INTO EXTRATO_FINANCEIRO (EFNROPER, EFNRPARC, EFDTMOV, EFVLRMOV) VALUES (@p0, 1, @p1, 500)", c.Op1, b.AddDays(30));
            BancoTeste.Executar("INSERT INTO EXTRATO_MOVIMENTACAO (EXNROPER, EXNRPARC, EXDTMOV, EXVLRMOV) VALUES (@p0, 1, @p1, 500)", c.Op1, b.AddDays(30));
            c.Fidc = Convert.ToInt32(BancoTeste.Valor("INSERT INTO FIDC (FINOMEFIDC) VALUES ('FIDC'); SELECT LAST_INSERT_ID()"));
            // The cession is dated day 40 with type 'P', and the VortX and MCC reports are queried
            // with "P" and that same date.
            BancoTeste.Executar("INSERT INTO CESSAO (CSNRCESS, CSCODFIDC, CSTPLNC, CSDTCESS) VALUES (@p0, @p1, 'P', @p2)", c.Cessao, c.Fidc, b.AddDays(40));
            BancoTeste.Executar("INSERT INTO CESSAO_OPERACAO (CONRCESS, CONROPER, COVLRCED, COQTDPARCCED) VALUES (@p0, @p1, 450, 1)", c.Cessao, c.Op1);
            // Only installment 2 is ceded. Of OP1's two open installments, the ceded reports
            // therefore count 1 and the non-ceded reports count 1.
            BancoTeste.Executar("INSERT INTO CESSAO_PARCELAS (CPNRCESS, CPNROPER, CPNRPARC, CPVLRCED, CPDTVCTO) VALUES (@p0, @p1, 2, 450, @p2)",
                c.Cessao, c.Op1, b.AddDays(60));
            BancoTeste.Executar("INSERT INTO CESSAO_MCC (CMNRCESS, CMNROPER, CMNRSEQ, CMDTHRINC) VALUES (@p0, @p1, 1, @p2)", c.Cessao, c.Op1, b.AddDays(40));
            BancoTeste.Executar("INSERT INTO CESSAO_VORTX (CVNRCESS, CVNROPER, CVNRSEQ, CVDTHRINC) VALUES (@p0, @p1, 1, @p2)", c.Cessao, c.Op1, b.AddDays(40));
            c.Ocorrencia = Convert.ToInt32(BancoTeste.Valor("INSERT INTO OCORRENCIA (OCDESCRICAO) VALUES ('Ocorrência'); SELECT LAST_INSERT_ID()"));
            // The occurrence is posted on day 1, the single date the occurrence report is asked
            // for.
            BancoTeste.Executar("INSERT INTO OCORRENCIA_LANCAMENTO (OLCODOCORRENCIA, OLNROPER, OLDTLANC) VALUES (@p0, @p1, @p2)", c.Ocorrencia, c.Op1, b.AddDays(1));
            BancoTeste.Executar("INSERT INTO SEGURO (SGNROPER, SGVLRPREMIO, SGDTINI) VALUES (@p0, 30, @p1)", c.Op1, b);
            BancoTeste.Executar("INSERT INTO DOCK_MONETARIO (DMIDARQ, DMNRLINHA, DMDTARQ, DMCPF, DMVALOR) VALUES (@p0, 1, @p1, @p2, 100), (@p0, 2, @p1, @p3, 50)",
                n, b, c.Cpf, "X" + n);
            BancoTeste.Executar("INSERT INTO DOCK_PORTADOR (DPIDARQ, DPNRLINHA, DPDTARQ, DPCPF, DPNOME) VALUES (@p0, 1, @p1, @p2, 'Portador')", n, b, c.Cpf);
            return c;
        }

        /// <summary>
        /// Returns every row of the single table whose column matches pValor, or an empty array if
        /// none does. Both sides are compared as strings, so an int argument matches a numeric or
        /// text column alike; for example, 5 matches "5".
        /// </summary>
        private static DataRow[] Linhas(DataSet pDados, string pColuna, object pValor)
        {
            return Assert.Single(pDados.Tables.Cast<DataTable>()).Rows.Cast<DataRow>()
                .Where(r => Convert.ToString(r[pColuna]) == Convert.ToString(pValor)).ToArray();
        }

        /// <summary>
        /// A única linha do relatório: os filtros do cenário (empregador, FIDC, datas) já deixam só as dele.
        /// </summary>
        private static DataRow Unica(DataSet pDados)
        {
            return Assert.Single(Assert.Single(pDados.Tables.Cast<DataTable>()).Rows.Cast<DataRow>());
        }

        /// <summary>
        /// A single scenario checked against every report, to show that each one's filters admit
        /// the seeded rows and that the counts and sums follow from the seeded data.
        /// </summary>
        [Fact]
        public void TodosOsRelatoriosListamOCenario()
        {
            Cenario c = Montar();
            BoRelatorios bo = new BoRelatorios();
            // nada (DateTime.MinValue) is passed where a date filter is not wanted. The
            // ceded-contracts call below still expects a match with all four of those dates set to
            // it.
            DateTime b = c.Base, nada = DateTime.MinValue, ref90 = c.Base.AddDays(90);

            // Both operations share the base date, so the analytic report filtered to that single
            // day lists 2 rows.
            Assert.Equal(2, bo.ObterOperacoesRealizadas(0, 0, c.Empregadores, b, b, 0).Tables[0].Rows.Count);
            // The synthetic report groups by OPCODEMPR. Linhas picks the scenario employer's row
            // out of any others, and its QTDOPERACOES must be 2.
            Assert.Equal(2, Convert.ToInt32(Linhas(bo.ObterOperacoesRealizadasSintetico(0, 0, c.Empregadores, b, b, 0), "OPCODEMPR", c.Empregador)[0]["QTDOPERACOES"]));
            // The debt-purchase and refinancing reports each return only the operation of their
            // own proposal type.
            Assert.Equal(c.Op1, Unica(bo.ObterRelatorioCompraDivida(0, 0, c.Empregadores, b, b, 0))["OPNROPER"]);
            Assert.Equal(c.Op2, Unica(bo.ObterRelatorioOperacoesRefin(0, 0, c.Empregadores, b, b, 0))["OPNROPER"]);
            Assert.Single(Linhas(bo.ObterOperacoesFinalizadas(0, 0, c.Empregadores, b.AddDays(5), b.AddDays(5), 0), "OPNROPER", c.Op2));
            // The window from day 0 to day 90 covers all three due dates (30, 60 and 75), paid or
            // not.
            Assert.Equal(3, bo.ObterRelatorioDeVencimentos("teste", 0, c.Empregadores, b, ref90, b, b).Tables[0].Rows.Count);
            Assert.Equal(3, bo.ObterRelatorioDeVencimentosSintetico("teste", 0, c.Empregadores, b, ref90, b, b).Tables[0].Rows.Count);
            // Collection lists only the unpaid installments, and the assertion also fixes their
            // order as 2 then 3.
            Assert.Equal(new[] { "2", "3" }, bo.ObterRelatorioDeCobranca("teste", 0, c.Empregadores, b, ref90).Tables[0].Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r["PANRPARC"])));
            // The movement window is the single day 30, which matches exactly the one 500
            // statement entry.
            Assert.Equal(500.0, Convert.ToDouble(Assert.Single(Linhas(bo.ObterRelatorioDeMovimentacaoFinanceira("teste", 0, 0, c.Empregadores,
                b.AddDays(30), b.AddDays(30)), "EFNROPER", c.Op1))["EFVLRMOV"]));

            DataRow cedido = Assert.Single(Linhas(bo.ObterRelatorioDeContratosCedidos(0, c.Fidc, c.Cessao, c.Empregadores, nada, nada, nada, nada), "CONROPER", c.Op1));
            // One of OP1's installments is ceded, so QTDPARCVENCIDAS for the ceded contract is 1.
            Assert.Equal(1, Convert.ToInt32(cedido["QTDPARCVENCIDAS"]));
            // An empty cession number is passed here, and the FIDC, base-date and cession-date
            // filters alone are expected to narrow the rows to installment 2.
            Assert.Equal(2, Convert.ToInt32(Unica(bo.ObterRelatorioDeParcelasCedidas(0, c.Fidc, "", c.Empregadores, b, b, b.AddDays(40), b.AddDays(40)))["CPNRPARC"]));
            Assert.Single(Linhas(bo.ObterRelatorioDeContratosCedidosVortX("P", b.AddDays(40), b.AddDays(40)), "CVNROPER", c.Op1));
            Assert.Single(Linhas(bo.ObterRelatorioDeContratosCedidosMCC("P", b.AddDays(40), b.AddDays(40)), "CMNROPER", c.Op1));

            // At the day-90 reference, installments 2 and 3 are open for the scenario employer;
            // installment 1 was paid on day 30.
            DataRow posicao = Assert.Single(bo.ObterRelatorioPosicaoCarteiraEmpregador(0, c.Empregadores, ref90).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(1000.0, Convert.ToDouble(posicao["VLRCARTEIRA"]));
            Assert.Equal(2, Convert.ToInt32(posicao["QTDPARCELAS"]));
            // The ceded and non-ceded variants split the 2 open installments 1 and 1.
            Assert.Equal(1, Convert.ToInt32(Assert.Single(bo.ObterRelatorioPosicaoCarteiraEmpregadorCedidos(0, c.Empregadores, c.Fidc, ref90).Tables[0].Rows.Cast<DataRow>())["QTDPARCELAS"]));
            Assert.Equal(1, Convert.ToInt32(Assert.Single(bo.ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(0, c.Empregadores, ref90).Tables[0].Rows.Cast<DataRow>())["QTDPARCELAS"]));
            // The overdue variants split the same way: 2 in total, 1 ceded and 1 not.
            Assert.Equal(2, Convert.ToInt32(Assert.Single(Linhas(bo.ObterRelatorioPosicaoCarteiraVencidos(0, c.Empregadores, ref90), "OPNROPER", c.Op1))["QTDPARCVENCIDAS"]));
            Assert.Equal(1, Convert.ToInt32(Assert.Single(Linhas(bo.ObterRelatorioPosicaoCarteiraVencidosCedidos(0, c.Empregadores, c.Fidc, ref90), "OPNROPER", c.Op1))["QTDPARCVENCIDAS"]));
            Assert.Equal(1, Convert.ToInt32(Assert.Single(Linhas(bo.ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(0, c.Empregadores, ref90), "OPNROPER", c.Op1))["QTDPARCVENCIDAS"]));

            // OP1 has 2 open installments. OP2 has none seeded and is already settled, so it must
            // not appear at all.
            DataSet ativas = bo.ObterRelatorioOperacoesAtivas(ref90);
            Assert.Equal(2, Convert.ToInt32(Assert.Single(Linhas(ativas, "OPNROPER", c.Op1))["QTDPARCABERTO"]));
            Assert.Empty(Linhas(ativas, "OPNROPER", c.Op2));
            // false asks for the line-level reconciliation; the line with the scenario CPF has a
            // portador row, so it is marked "S".
            Assert.Equal("S", Assert.Single(Linhas(bo.ObterRelatorioDockConciliacaoMonetarioPortador(b, false), "DMCPF", c.Cpf))["CONCILIADO"]);
            // true asks for the summary, which must hold at least one "N" group because the "X"
            // line has no portador.
            Assert.NotEmpty(Linhas(bo.ObterRelatorioDockConciliacaoMonetarioPortador(b, true), "CONCILIADO", "N"));
            Assert.Equal(c.Op1, Unica(bo.ObterOcorrenciasLancadas(b.AddDays(1), b.AddDays(1), new List<int> { c.Ocorrencia }))["OLNROPER"]);
            Assert.Equal(c.Op1, Unica(bo.ObterRelatorioSeguroSabemi(b, b))["SGNROPER"]);
        }

        /// <summary>
        /// A filter that matches nothing must still give back exactly one table, with no rows,
        /// rather than no table at all.
        /// </summary>
        [Fact]
        public void FiltroSemCorrespondenciaDaTabelaVazia()
        {
            BoRelatorios bo = new BoRelatorios();
            // The negation of a fresh number is used both as the employer list and, in the last
            // call, as the occurrence list.
            List<int> nenhum = new List<int> { -BancoTeste.Numero() };
            DateTime hoje = DateTime.Today;

            Assert.Empty(Assert.Single(bo.ObterOperacoesRealizadasSintetico(0, 0, nenhum, hoje, hoje, 0).Tables.Cast<DataTable>()).Rows);
            Assert.Empty(Assert.Single(bo.ObterRelatorioDeVencimentos("teste", 0, nenhum, hoje, hoje, hoje, hoje).Tables.Cast<DataTable>()).Rows);
            Assert.Empty(Assert.Single(bo.ObterRelatorioPosicaoCarteiraEmpregador(0, nenhum, hoje).Tables.Cast<DataTable>()).Rows);
            Assert.Empty(Assert.Single(bo.ObterOcorrenciasLancadas(hoje, hoje, nenhum).Tables.Cast<DataTable>()).Rows);
        }

        /// <summary>
        /// The synthetic reports must add up to their analytic versions, in both row counts and
        /// value sums.
        /// </summary>
        [Fact]
        public void AnaliticoESinteticoConcordam()
        {
            Cenario c = Montar();
            BoRelatorios bo = new BoRelatorios();
            DateTime b = c.Base;

            DataTable realizadas = bo.ObterOperacoesRealizadas(0, 0, c.Empregadores, b, b, 0).Tables[0];
            DataTable realizadasS = bo.ObterOperacoesRealizadasSintetico(0, 0, c.Empregadores, b, b, 0).Tables[0];
            // The sum of QTDOPERACOES over the grouped rows must equal the number of analytic
            // rows; here both are 2.
            Assert.Equal(realizadas.Rows.Count, realizadasS.Rows.Cast<DataRow>().Sum(r => Convert.ToInt32(r["QTDOPERACOES"])));
            Assert.Equal(Soma(realizadas, "OPVLRFIN"), Soma(realizadasS, "OPVLRFIN"));

            DataTable vencimentos = bo.ObterRelatorioDeVencimentos("teste", 0, c.Empregadores, b, b.AddDays(90), b, b).Tables[0];
            DataTable vencimentosS = bo.ObterRelatorioDeVencimentosSintetico("teste", 0, c.Empregadores, b, b.AddDays(90), b, b).Tables[0];
            // The same check for due dates: QTDPARCELAS adds up to the 3 analytic installments,
            // and the VLRPARCELA sums must be equal.
            Assert.Equal(vencimentos.Rows.Count, vencimentosS.Rows.Cast<DataRow>().Sum(r => Convert.ToInt32(r["QTDPARCELAS"])));
            Assert.Equal(Soma(vencimentos, "VLRPARCELA"), Soma(vencimentosS, "VLRPARCELA"));

            DataTable dock = bo.ObterRelatorioDockConciliacaoMonetarioPortador(b, false).Tables[0];
            DataTable dockS = bo.ObterRelatorioDockConciliacaoMonetarioPortador(b, true).Tables[0];
            // Here the flag picks the version: QTDLINHAS in the summary adds up to the analytic
            // line count, and the DMVALOR sums must match.
            Assert.Equal(dock.Rows.Count, dockS.Rows.Cast<DataRow>().Sum(r => Convert.ToInt32(r["QTDLINHAS"])));
            Assert.Equal(Soma(dock, "DMVALOR"), Soma(dockS, "DMVALOR"));
        }

        private static double Soma(DataTable pTabela, string pColuna)
        {
            return pTabela.Rows.Cast<DataRow>().Sum(r => Convert.ToDouble(r[pColuna]));
        }
    }

    /// <summary>
    /// Tests for the remittance queries, each of which seeds its own operation with the same
    /// unique-number and base-date scheme as Montar.
    /// </summary>
    public class RemessasTests
    {
        [Fact]
        public void EventosDa3044ELeitorFechado()
        {
            int n = BancoTeste.Numero();
            // Same date derivation as in Montar: base 1950-01-01 plus n mod 24000 days.
            DateTime b = new DateTime(1950, 1, 1).AddDays(n % 24000);
            string op = "R44" + n;
            // A minimal operation with only a financed value of 800, plus one movement of 80 on
            // day 30.
            BancoTeste.Executar("INSERT INTO OPERACAO (OPNROPER, OPDTBASE, OPVLRFIN) VALUES (@p0, @p1, 800)", op, b);
            BancoTeste.Executar("INSERT INTO EXTRATO_MOVIMENTACAO (EXNROPER, EXNRPARC, EXDTMOV, EXVLRMOV) VALUES (@p0, 1, @p1, 80)", op, b.AddDays(30));

            BoRemessa3044Backoffice bo = new BoRemessa3044Backoffice();
            // The day-30 argument comes first and the base date second. The rows are filtered by
            // operation, because the reader may also return rows from other runs.
            IDataReader leitor = bo.ConsultarEventos(b.AddDays(30), b);
            List<string> eventos = new List<string>();
            while (leitor.Read())
                if (Convert.ToString(leitor["OPNROPER"]) == op)
                    eventos.Add(leitor["TPEVENTO"] + ":" + Convert.ToDouble(leitor["VLREVENTO"]));
            // CloseConnection is called after reading, and the assertion below expects it to have
            // closed the reader too.
            bo.CloseConnection();

            // The expected events are "C" with the financed value, then "M" with the movement
            // value, in that order.
            Assert.Equal(new[] { "C:800", "M:80" }, eventos);
            Assert.True(leitor.IsClosed);
        }

        [Fact]
        public void ParcelasEmAbertoDoEmpregadorPorConvenio()
        {
            int n = BancoTeste.Numero();
            DateTime b = new DateTime(1950, 1, 1).AddDays(n % 24000);
            string op = "RCS" + n;
            // The operation's employer code is n, and the convenio link below also uses n as both
            // its convenio id and its employer id.
            BancoTeste.Executar("INSERT INTO OPERACAO (OPNROPER, OPDTBASE, OPCODEMPR) VALUES (@p0, @p1, @p2)", op, b, n);
            string parcela = "INSERT INTO PARCELAS (PANROPER, PANRPARC, PAVLRPR, PADTVCTO, PADTLIQ) VALUES (@p0, @p1, 100, @p2, @p3)";
            BancoTeste.Executar(parcela, op, 1, b.AddDays(30), b.AddDays(30));
            BancoTeste.Executar(parcela, op, 2, b.AddDays(60), null);
            BancoTeste.Executar(parcela, op, 3, b.AddDays(90), null);
            BancoTeste.Executar("INSERT INTO CONVENIO_CONCILIACAO_EMPREGADOR (IdConvenioConciliacao, EmpregadorId) VALUES (@p0, @p0)", n);

            BoRemessaConsignacao bo = new BoRemessaConsignacao();
            // Between day 0 and day 60, installment 1 is already paid and installment 3 falls due
            // after the window, so only installment 2 is left.
            Assert.Equal(new[] { "2" }, bo.ConsultarParcelasAbertoEmpregador(n, b, b.AddDays(60)).Tables[0].Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r["PANRPARC"])));
            // Widening the window to day 90 and passing convenio n returns installments 2 and 3.
            Assert.Equal(2, bo.ConsultarParcelasAbertoEmpregador(n, b, b.AddDays(90), n).Tables[0].Rows.Count);
            // Convenio n + 1 is not linked to this employer, so the result is empty.
            Assert.Empty(bo.ConsultarParcelasAbertoEmpregador(n, b, b.AddDays(90), n + 1).Tables[0].Rows);
        }
    }
}
