/*
 * Exercises the cession business objects against the local database. DadosCessao builds the
 * fixtures: it creates each cession through BoCessao, and writes the FIDC, operations,
 * installments and cession links by direct SQL through BancoTeste. Each test class then drives one
 * Bo and checks what its queries return. Keys come from BancoTeste.Numero, so runs sharing one
 * database rarely collide, and queries are narrowed by cession number, employer or a name marker.
 * Within a test, the order of calls matters: Bo calls that record a status or inclusion are
 * followed by consultations that are expected to reflect it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// Cessões, operações e parcelas cedidas de teste. Operações, parcelas e o que foi cedido entram por SQL
    /// (nenhum Bo que roda aqui os grava: LancarCessao para no T-SQL #PARCCESSAO).
    /// </summary>
    internal static class DadosCessao
    {
        /// <summary>
        /// Inserts a FIDC with a name unique to this cession, then creates the cession through
        /// BoCessao with fixed values: date 2030-01-10, value 1000, rate 1.5, launch by
        /// installment, operation layout and modality 0. Other tests rely on these values, such as
        /// the 2030-01-10 date filter and the modality check. pNome lets a test give a batch of
        /// cessions one shared marker.
        /// </summary>
        public static string NovaCessao(TipoSistemaExternoCessao pSistema, string pNome = "Cessão de teste")
        {
            string numero = "C" + BancoTeste.Numero();
            // LAST_INSERT_ID is per connection, and BancoTeste.Valor opens a new connection on
            // every call. The id must therefore be read in the same batch as the INSERT; a
            // separate call would not see it.
            int fidc = Convert.ToInt32(BancoTeste.Valor("INSERT INTO FIDC (FINOMEFIDC) VALUES (@p0); SELECT LAST_INSERT_ID();", "FIDC " + numero));
            // The trailing 0 and null arguments leave modality, promoter, layout and agency codes
            // empty; IncluiAlteraEConsultaCessao expects the modality to come back as 0.
            new BoCessao().IncluirCessao(numero, fidc, pNome, TipoCessao.CompraTotal, TipoLancamentoCessao.Parcela, new DateTime(2030, 1, 10),
                                         1000, 1.5, pSistema, TipoLayoutCapturaAquisicao.Operacao, null, 0, null, 0, null, null);
            return numero;
        }

        /// <summary>
        /// Operação de pParcelas parcelas de 100 (80 + 20), vencendo todo dia 10 a partir de fev/2030.
        /// </summary>
        public static string NovaOperacao(int pEmpregador, int pParcelas)
        {
            // The "T" prefix keeps operation numbers apart from the "C" cession numbers.
            string operacao = "T" + BancoTeste.Numero();
            // Each operation gets its own modality with MOCESSAO set to 'S', read back in one
            // batch for the same connection reason as the FIDC id.
            int modalidade = Convert.ToInt32(BancoTeste.Valor("INSERT INTO MODALIDADE (MODESCRICAO, MOCESSAO) VALUES ('Cessão', 'S'); SELECT LAST_INSERT_ID();"));
            // OPCODPROM is fixed at 7, which is the value later filters pass as 7 (match) versus 8
            // (no match). OPOPERCONS is "CONS" plus the operation number, which
            // ConsultaContratosEParcelasCedidos checks as NumeroOperacaoConsignada.
            BancoTeste.Executar("INSERT INTO OPERACAO (OPNROPER, OPNRPROP, OPCODEMPR, OPCODPROM, OPCODMDOP, OPDTBASE, OPOPERCONS) VALUES (@p0, @p1, @p2, 7, @p3, '2030-01-02', @p4)",
                                operacao, BancoTeste.Numero(), pEmpregador, modalidade, "CONS" + operacao);
            // Installments are numbered from 1 with control 1, and the values 80 and 20 add to the
            // 100 that the queries report as ValorParcela. Due dates are 2030-01-10 plus i months:
            // i = 1 gives 2030-02-10, and i = 2 gives 2030-03-10.
            for (int i = 1; i <= pParcelas; i++)
                BancoTeste.Executar("INSERT INTO PARCELAS (PANROPER, PANRPARC, PACNTRL, PAVLRPR, PAVLRJR, PADTVCTO) VALUES (@p0, @p1, 1, 80, 20, @p2)",
                                    operacao, i, new DateTime(2030, 1, 10).AddMonths(i));
            // Installments start out with no PADTLIQ; tests that need a liquidation set it by SQL
            // afterwards.
            return operacao;
        }

        /// <summary>
        /// Writes one CESSAO_OPERACAO row with sequence 1 and one CESSAO_PARCELAS row per
        /// installment, each ceded at 90. The totals follow the count: ceding installments 1 and 2
        /// gives COVLRCED 180 and COQTDPARCCED 2, the count that RemessaSicrediTrazSoCessoesSicredi
        /// reads back. Value and movement dates are both 2030-01-10, the cession date.
        /// </summary>
        public static void Ceder(string pCessao, string pOperacao, params int[] pParcelas)
        {
            BancoTeste.Executar("INSERT INTO CESSAO_OPERACAO (CONRCESS, CONROPER, CONRSEQ, COVLRCED, CODTVAL, CODTMOV, COQTDPARCCED) VALUES (@p0, @p1, 1, @p2, '2030-01-10', '2030-01-10', @p3)",
                                pCessao, pOperacao, 90 * pParcelas.Length, pParcelas.Length);
            foreach (int parcela in pParcelas)
                BancoTeste.Executar("INSERT INTO CESSAO_PARCELAS (CPNRCESS, CPNROPER, CPNRSEQ, CPNRPARC, CPVLRCED, CPDTVAL, CPDTMOV) VALUES (@p0, @p1, 1, @p2, 90, '2030-01-10', '2030-01-10')",
                                    pCessao, pOperacao, parcela);
        }

        /// <summary>
        /// Numero returns 100000 to 999999998, so the remainder spans 0 to 149999 days after
        /// 2200-01-01. That keeps liquidation dates far from the 2030 fixtures and unlikely to
        /// repeat between runs, while staying well inside the DateTime range.
        /// </summary>
        public static DateTime DiaAoAcaso()
        {
            return new DateTime(2200, 1, 1).AddDays(BancoTeste.Numero() % 150000);
        }
    }

    public class CessaoTests
    {
        [Fact]
        public void IncluiAlteraEConsultaCessao()
        {
            BoCessao bo = new BoCessao();
            // Created as VortX with launch by installment, so the first reads check that these
            // values come back as given.
            string numero = DadosCessao.NovaCessao(TipoSistemaExternoCessao.VortX);

            Cessao cessao = bo.ConsultarCessao(numero);
            Assert.Equal(TipoLancamentoCessao.Parcela, cessao.TipoLancamentoCessao);
            Assert.Equal(TipoSistemaExternoCessao.VortX, cessao.SistemaExternoCessao);
            Assert.Equal(0, cessao.CodigoModalidade);

            // Changes every field at once: launch type becomes Operacao, modality 12, agency "O1".
            // The assertions that follow check that each field round-trips.
            bo.AlterarCessao(numero, cessao.CodigoFIDC, "Alterada", TipoCessao.Participada, TipoLancamentoCessao.Operacao, new DateTime(2031, 5, 6),
                             2000, 2.5, TipoSistemaExternoCessao.MCC, TipoLayoutCapturaAquisicao.OperacaoEContrato, 12, 3, "P1", 4, "L1", "O1");
            cessao = bo.ConsultarCessao(numero);
            Assert.Equal("Alterada", cessao.NomeCessao);
            Assert.Equal(TipoCessao.Participada, cessao.TipoDeCessao);
            Assert.Equal(new DateTime(2031, 5, 6), cessao.DataCessao);
            Assert.Equal(2000, cessao.ValorCessao);
            Assert.Equal(TipoLayoutCapturaAquisicao.OperacaoEContrato, cessao.LayoutCapturaAquisicao);
            Assert.Equal(12, cessao.CodigoModalidade);
            Assert.Equal("O1", cessao.CodigoOrgao);

            // Because the launch type is now Operacao, the cession must appear in the Operacao
            // list and be absent from the Parcela list.
            Assert.Contains(bo.ConsultarListaCessao(TipoLancamentoCessao.Operacao), c => c.NumeroCessao == numero);
            Assert.DoesNotContain(bo.ConsultarListaCessao(TipoLancamentoCessao.Parcela), c => c.NumeroCessao == numero);
        }

        [Fact]
        public void CodigoInexistenteNaoTrazNadaSemErro()
        {
            // NovaCessao only produces "C" numbers, so an "X" number matches no cession it
            // created.
            string numero = "X" + BancoTeste.Numero();

            // An unknown cession yields different empty shapes: null from the single and paged
            // queries, 0 from the count, and empty collections from the two BoCessaoOperacao
            // lookups. None of them throws.
            Assert.Null(new BoCessao().ConsultarCessao(numero));
            Assert.Null(new BoCessao().ConsultarListaCessaoPaginada(numero, "", TipoLancamentoCessao.Parcela, DateTime.MinValue, 1, 10));
            Assert.Equal(0, new BoCessao().ConsultarListaCessaoQtdPaginada(numero, "", TipoLancamentoCessao.Parcela, DateTime.MinValue));
            Assert.Empty(new BoCessaoOperacao().ConsultarCessaoOperacao(numero));
            Assert.Empty(new BoCessaoOperacao().ConsultarCessaoParcelas("", numero, 1));
        }

        [Fact]
        public void PaginaEQuantidadeConcordam()
        {
            BoCessao bo = new BoCessao();
            // The shared marker name lets the paged queries filter down to just the three cessions
            // made here.
            string marca = "Pag" + BancoTeste.Numero();
            // The numbers are random, so creation order says nothing; sorting them gives the order
            // the assertions expect pages to follow.
            List<string> numeros = Enumerable.Range(0, 3).Select(i => DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC, marca)).OrderBy(n => n).ToList();

            Assert.Equal(3, bo.ConsultarListaCessaoQtdPaginada("", marca, TipoLancamentoCessao.Parcela, DateTime.MinValue));
            // The fifth argument acts as a 1-based starting row: (1, 2) yields rows 1 and 2, and
            // (3, 2) yields row 3 alone.
            Assert.Equal(numeros.Take(2), bo.ConsultarListaCessaoPaginada("", marca, TipoLancamentoCessao.Parcela, DateTime.MinValue, 1, 2).Select(c => c.NumeroCessao));
            Assert.Equal(numeros[2], Assert.Single(bo.ConsultarListaCessaoPaginada("", marca, TipoLancamentoCessao.Parcela, DateTime.MinValue, 3, 2)).NumeroCessao);
            // Number plus the cession date 2030-01-10 narrows the count to the one cession.
            Assert.Equal(1, bo.ConsultarListaCessaoQtdPaginada(numeros[1], marca, TipoLancamentoCessao.Parcela, new DateTime(2030, 1, 10)));
            // One day after the cession date, none of the three is counted.
            Assert.Equal(0, bo.ConsultarListaCessaoQtdPaginada("", marca, TipoLancamentoCessao.Parcela, new DateTime(2030, 1, 11)));
        }

        [Fact]
        public void GuardaDataDaUltimaLiquidacao()
        {
            BoCessao bo = new BoCessao();
            // A random far-future day means a date left by an earlier run cannot make the check
            // pass by chance.
            DateTime data = DadosCessao.DiaAoAcaso();

            bo.AtualizarDataUltimaLiquidacao(data);
            Assert.Equal(data, bo.ConsultarDataUltimaLiquidacao());
        }

        [Fact]
        public void RemessaListaSoOperacoesNaoEnviadasOuComErro()
        {
            BoCessao bo = new BoCessao();
            string cessao = DadosCessao.NovaCessao(TipoSistemaExternoCessao.Sicredi);
            // A random employer per operation keeps other tests' operations out of these queries.
            string enviada = DadosCessao.NovaOperacao(BancoTeste.Numero(), 1);
            string comErro = DadosCessao.NovaOperacao(BancoTeste.Numero(), 1);
            DadosCessao.Ceder(cessao, enviada, 1);
            DadosCessao.Ceder(cessao, comErro, 1);
            // Before any inclusion, both ceded operations of the Sicredi cession are listed for
            // remessa.
            Assert.Equal(2, bo.ConsultarOperacoesRemessa(cessao, 1, (int)TipoSistemaExternoCessao.Sicredi).Tables[0].Rows.Count);

            // Records one operation as a success and one as an error, under the same 1 that the
            // remessa query is given.
            bo.IncluirOperacaoCessao(1, cessao, enviada, 1, StatusProcessamento.Sucesso, "ID" + enviada, "ok");
            bo.IncluirOperacaoCessao(1, cessao, comErro, 1, StatusProcessamento.Erro, "ID" + comErro, "falhou");

            // Only the operation that failed remains listed.
            Assert.Equal(comErro, Assert.Single(bo.ConsultarOperacoesRemessa(cessao, 1, (int)TipoSistemaExternoCessao.Sicredi).Tables[0].Rows.Cast<DataRow>())["CONROPER"]);
            // Asking under the MCC system code lists nothing, because this cession is Sicredi.
            Assert.Empty(bo.ConsultarOperacoesRemessa(cessao, 1, (int)TipoSistemaExternoCessao.MCC).Tables[0].Rows);
        }
    }

    public class CessaoSicrediTests
    {
        [Fact]
        public void RemessaSicrediTrazSoCessoesSicredi()
        {
            string sicredi = DadosCessao.NovaCessao(TipoSistemaExternoCessao.Sicredi);
            string mcc = DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC);
            string operacao = DadosCessao.NovaOperacao(BancoTeste.Numero(), 2);
            // Two installments of one operation are ceded to the Sicredi cession, so one row is
            // expected, counting 2 installments.
            DadosCessao.Ceder(sicredi, operacao, 1, 2);
            // The MCC cession gets its own operation so that it has something ceded; the query for
            // it must still be empty.
            DadosCessao.Ceder(mcc, DadosCessao.NovaOperacao(BancoTeste.Numero(), 1), 1);

            DataRow linha = Assert.Single(new BoCessaoSicredi().ConsultarOperacoesRemessaVortX(sicredi, 1).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(operacao, linha["CONROPER"]);
            Assert.Equal(2, Convert.ToInt32(linha["COQTDPARCCED"]));
            Assert.Empty(new BoCessaoSicredi().ConsultarOperacoesRemessaVortX(mcc, 1).Tables[0].Rows);
        }
    }

    public class CessaoOperacaoTests
    {
        [Fact]
        public void ConsultaContratosEParcelasCedidos()
        {
            BoCessaoOperacao bo = new BoCessaoOperacao();
            int empregador = BancoTeste.Numero();
            string cessao = DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC);
            string operacao = DadosCessao.NovaOperacao(empregador, 3);
            DadosCessao.Ceder(cessao, operacao, 1, 2);

            // One link is expected, carrying the cession number, the 2 ceded installments and the
            // FIDC that NovaCessao created.
            CessaoOperacao cedida = Assert.Single(bo.ConsultarCessaoOperacao(operacao));
            Assert.Equal(cessao, cedida.NumeroCessao);
            Assert.Equal(2, cedida.QtdParcelasCedidas);
            Assert.Equal(new BoCessao().ConsultarCessao(cessao).CodigoFIDC, cedida.CodigoFidc);

            // Installments 1 and 2 come back in order, valued at 100 (80 + 20) rather than the 90
            // ceded; installment 2 falls due on 2030-03-10.
            CessaoParcelas parcelas = bo.ConsultarCessaoParcelas(cessao, operacao, 1);
            Assert.Equal(new[] { 1, 2 }, parcelas.Select(p => p.NumeroParcela));
            Assert.All(parcelas, p => Assert.Equal(100, p.ValorParcela));
            Assert.Equal(new DateTime(2030, 3, 10), parcelas[1].DataVencimentoParcela);
            Assert.Equal("CONS" + operacao, parcelas[0].NumeroOperacaoConsignada);

            // Employer 1 is included alongside the random employer; the results must still match
            // only this test's operation.
            List<int> empregadores = new List<int> { 1, empregador };
            Assert.Single(bo.ConsultarContratosCedidos("", empregadores, 7, DateTime.MinValue).Tables[0].Rows);
            Assert.Empty(bo.ConsultarContratosCedidos("", empregadores, 8, DateTime.MinValue).Tables[0].Rows);
            // The operation has three installments, but only the two ceded ones are listed.
            Assert.Equal(2, bo.ConsultarParcelasCedidas(cessao, empregadores, 0, DateTime.MinValue).Tables[0].Rows.Count);

            // Recomprada em 2030-06-01: cedida na data-base anterior, não na posterior; antes da cessão, nada.
            BancoTeste.Executar("UPDATE CESSAO_PARCELAS SET CPDTRECOMPRA = '2030-06-01' WHERE CPNROPER = @p0 AND CPNRPARC = 2", operacao);
            // With recompra on 2030-06-01, base date 2030-05-31 still counts both installments,
            // while base date 2030-06-01 drops installment 2.
            Assert.Equal(2, bo.ConsultarParcelasCedidas(cessao, empregadores, 0, new DateTime(2030, 5, 31)).Tables[0].Rows.Count);
            Assert.Single(bo.ConsultarParcelasCedidas(cessao, empregadores, 0, new DateTime(2030, 6, 1)).Tables[0].Rows);
            // 2030-01-09 is one day before the cession's value and movement dates, so no contract
            // is listed yet.
            Assert.Empty(bo.ConsultarContratosCedidos(cessao, empregadores, 0, new DateTime(2030, 1, 9)).Tables[0].Rows);
        }

        [Fact]
        public void ConsultaDevolveADataDaRecompra()
        {
            BoCessaoOperacao bo = new BoCessaoOperacao();
            string cessao = DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC);
            string operacao = DadosCessao.NovaOperacao(BancoTeste.Numero(), 1);
            DadosCessao.Ceder(cessao, operacao, 1);
            // Recomprada em 2030-03-01 (LancarRecompra para no T-SQL dado), com movimento em 2030-02-20.
            BancoTeste.Executar("UPDATE CESSAO_OPERACAO SET CODTMOV = '2030-02-20', CODTRECOMPRA = '2030-03-01' WHERE CONROPER = @p0;" +
                "UPDATE CESSAO_PARCELAS SET CPDTMOV = '2030-02-20', CPDTRECOMPRA = '2030-03-01' WHERE CPNROPER = @p0", operacao);

            // The recompra date must come back through both the operation view and the installment
            // view.
            Assert.Equal(new DateTime(2030, 3, 1), Assert.Single(bo.ConsultarCessaoOperacao(operacao)).DataRecompra);
            Assert.Equal(new DateTime(2030, 3, 1), Assert.Single(bo.ConsultarCessaoParcelas(cessao, operacao, 1)).DataRecompra);
        }

        [Fact]
        public void LancamentoListaSoParcelasQuePodemSerCedidas()
        {
            BoCessaoOperacao bo = new BoCessaoOperacao();
            int empregador = BancoTeste.Numero();
            string cessao = DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC);
            string operacao = DadosCessao.NovaOperacao(empregador, 5);
            // A second operation of the same employer with one installment, later marked as
            // reversed, which must stay out of the proposal query.
            string estornada = DadosCessao.NovaOperacao(empregador, 1);
            // Parcela 1 vence antes da data da cessão, 2 está liquidada, 3 já foi cedida; 4 e 5 podem ser cedidas.
            BancoTeste.Executar("UPDATE PARCELAS SET PADTLIQ = '2030-02-01' WHERE PANROPER = @p0 AND PANRPARC = 2", operacao);
            // Installment 3 is ceded to a different cession, which is enough to exclude it here.
            DadosCessao.Ceder(DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC), operacao, 3);
            BancoTeste.Executar("UPDATE OPERACAO SET OPESTORNO = 'S' WHERE OPNROPER = @p0", estornada);
            DateTime dataCessao = new DateTime(2030, 2, 15);
            List<int> empregadores = new List<int> { empregador };

            // An empty promoter list and DateTime.MinValue leave those filters open, so only
            // installments 4 and 5 remain.
            DataTable parcelas = bo.ConsultarOperacoesLancamentoCessao(cessao, dataCessao, empregadores, new List<int>(), DateTime.MinValue).Tables[0];
            Assert.Equal(new[] { 4, 5 }, parcelas.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PANRPARC"])));
            // No operation has promoter 8, since the fixtures use 7.
            Assert.Empty(bo.ConsultarOperacoesLancamentoCessao(cessao, dataCessao, empregadores, new List<int> { 8 }, DateTime.MinValue).Tables[0].Rows);
            // 2030-01-01 is one day before the operations' base date 2030-01-02, and with it
            // nothing is listed.
            Assert.Empty(bo.ConsultarOperacoesLancamentoCessao(cessao, dataCessao, empregadores, new List<int>(), new DateTime(2030, 1, 1)).Tables[0].Rows);

            // Installments 4 and 5 belong to one operation, so the summary expects 1 operation and
            // 2 × 100 = 200.
            DataRow resumo = Assert.Single(bo.ConsultarResumoOperacoesLancamentoCessao(cessao, dataCessao, empregadores, new List<int> { 7 }, DateTime.MinValue).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(1, Convert.ToInt32(resumo["QTD_OPERACOES"]));
            Assert.Equal(200, Convert.ToDouble(resumo["VALOR_PARCELAS"]));

            // The proposal for the operation lists installments 4 and 5; the reversed operation
            // yields none.
            Assert.Equal(2, bo.ConsultarPropostaLancamentoCessao(cessao, dataCessao, 0, operacao).Tables[0].Rows.Count);
            Assert.Empty(bo.ConsultarPropostaLancamentoCessao(cessao, dataCessao, 0, estornada).Tables[0].Rows);
        }
    }

    public class CessaoMCCTests
    {
        [Fact]
        public void RemessaELiquidacaoMCC()
        {
            BoCessaoMCC bo = new BoCessaoMCC();
            string cessao = DadosCessao.NovaCessao(TipoSistemaExternoCessao.MCC);
            string operacao = DadosCessao.NovaOperacao(BancoTeste.Numero(), 2);
            DadosCessao.Ceder(cessao, operacao, 1, 2);
            DateTime liquidacao = DadosCessao.DiaAoAcaso();
            // Installment 1 is liquidated at 15:00 with control 2; the single-day range below must
            // still find it despite the time.
            BancoTeste.Executar("UPDATE PARCELAS SET PADTLIQ = @p1, PACNTRL = 2 WHERE PANROPER = @p0 AND PANRPARC = 1", operacao, liquidacao.AddHours(15));

            Assert.Single(bo.ConsultarOperacoesRemessaMCC(cessao, 9).Tables[0].Rows);
            // Recording status Aguardando takes the operation off the remessa list.
            bo.IncluirOperacaoCessaoMCC(9, cessao, operacao, 1, StatusProcessamento.Aguardando, "U" + operacao, "enviada");
            Assert.Empty(bo.ConsultarOperacoesRemessaMCC(cessao, 9).Tables[0].Rows);
            // An error status is stored as '3' with its message, and the operation returns to the
            // remessa list.
            bo.AtualizarStatusCessaoMCC(operacao, "U" + operacao, StatusProcessamento.Erro, "recusada");
            Assert.Equal("recusada", BancoTeste.Valor("SELECT CMMENSAGEM FROM CESSAO_MCC WHERE CMNROPER = @p0 AND CMSTATUS = '3'", operacao));
            Assert.Single(bo.ConsultarOperacoesRemessaMCC(cessao, 9).Tables[0].Rows);

            DataRow parcela = Assert.Single(bo.ConsultarOperacaoLiquidacaoMCC(liquidacao, liquidacao).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(operacao, parcela["CPNROPER"]);
            Assert.Equal(2, Convert.ToInt32(parcela["PACNTRL"]));
            // Once a liquidation is recorded, the installment no longer appears for liquidation.
            bo.IncluirLiquidacaoCessaoMCC(9, cessao, operacao, 1, 2, 1, StatusProcessamento.Aguardando, "L" + operacao, "enviada");
            Assert.Empty(bo.ConsultarOperacaoLiquidacaoMCC(liquidacao, liquidacao).Tables[0].Rows);
            bo.AtualizarStatusLiquidacaoCessaoMCC(operacao, "L" + operacao, StatusProcessamento.Sucesso, "aceita");
            // Sucesso is stored as '2', the same code CESSAO_VORTX uses.
            Assert.Equal("2", BancoTeste.Valor("SELECT LMSTATUS FROM CESSAO_MCC_LIQUIDACAO WHERE LMNROPER = @p0", operacao));
        }
    }

    public class CessaoVortXTests
    {
        [Fact]
        public void RemessaELiquidacaoVortX()
        {
            BoCessaoVortX bo = new BoCessaoVortX();
            string cessao = DadosCessao.NovaCessao(TipoSistemaExternoCessao.VortX);
            string operacao = DadosCessao.NovaOperacao(BancoTeste.Numero(), 1);
            DadosCessao.Ceder(cessao, operacao, 1);
            DateTime liquidacao = DadosCessao.DiaAoAcaso();
            // The operation's only installment is liquidated at midnight of the random day.
            BancoTeste.Executar("UPDATE PARCELAS SET PADTLIQ = @p1 WHERE PANROPER = @p0", operacao, liquidacao);

            Assert.Single(bo.ConsultarOperacoesRemessaVortX(cessao, 9).Tables[0].Rows);
            bo.IncluirOperacaoCessaoVortX(9, cessao, operacao, 1, StatusProcessamento.Aguardando, "U" + operacao, "enviada");
            Assert.Empty(bo.ConsultarOperacoesRemessaVortX(cessao, 9).Tables[0].Rows);
            bo.AtualizarStatusCessaoVortX(operacao, "U" + operacao, StatusProcessamento.Sucesso, "aceita");
            Assert.Equal("2", BancoTeste.Valor("SELECT CVSTATUS FROM CESSAO_VORTX WHERE CVNROPER = @p0", operacao));

            // A range ending on the liquidation day finds it; a range starting the day after does
            // not.
            Assert.Single(bo.ConsultarOperacaoLiquidacaoVortX(liquidacao.AddDays(-1), liquidacao).Tables[0].Rows);
            Assert.Empty(bo.ConsultarOperacaoLiquidacaoVortX(liquidacao.AddDays(1), liquidacao.AddDays(2)).Tables[0].Rows);
            // Once a liquidation is recorded, the installment leaves even the exact-day range.
            bo.IncluirLiquidacaoCessaoVortX(9, cessao, operacao, 1, 1, 1, StatusProcessamento.Aguardando, "L" + operacao, "enviada");
            Assert.Empty(bo.ConsultarOperacaoLiquidacaoVortX(liquidacao, liquidacao).Tables[0].Rows);
            bo.AtualizarStatusLiquidacaoCessaoVortX(operacao, "L" + operacao, StatusProcessamento.Erro, "recusada");
            // Erro is stored as '3', matching the MCC tables.
            Assert.Equal("3", BancoTeste.Valor("SELECT LVSTATUS FROM CESSAO_VORTX_LIQUIDACAO WHERE LVNROPER = @p0", operacao));
        }
    }
}
