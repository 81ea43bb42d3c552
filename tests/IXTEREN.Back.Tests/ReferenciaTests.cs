/*
 * Tests the create, read and update round trips of the Bo classes for IOF rates, quotations,
 * indexers, modalities, financial histories, occurrences and general parameters. Each test writes
 * through a Bo method, reads the record back through another and compares field by field. Values
 * from BancoTeste.Numero() go into codes, logins and descriptions, so a test can pick out its own
 * rows with Single, Contains or a direct code lookup even when other rows exist. Only the
 * occurrence tests delete what they create; the parameter tests overwrite shared data.
 */
using System;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    public class AliquotaIOFTests
    {
        [Fact]
        public void IncluiConsultaEAlteraAliquota()
        {
            BoAliquotaIOF bo = new BoAliquotaIOF();
            // The login is the only field that tells this test's rate apart from others, so the
            // lookup below filters on UsuarioCadastro.
            string login = "iof" + BancoTeste.Numero();
            // Arguments are positional. The assertions below show that the second rate (0.0082)
            // lands in FisicaTxDia, the last number (30000) in ValorLimiteReduzida and the value
            // before it (0.1) in TxReduzida.
            bo.IncluirAliquotaIOF(new DateTime(2030, 1, 1), new DateTime(2030, 12, 31), 0.38, 0.0082, 3, 0.38, 0.0041, 1.5, 0.1, 30000, login);

            // Single throws if the login matches zero rows or more than one, so a reused login
            // fails the test here.
            AliquotaIOF incluida = bo.ConsultarAliquitasIOF().Single(a => a.UsuarioCadastro == login);
            Assert.Equal(0.0082, incluida.FisicaTxDia);
            Assert.Equal(30000, incluida.ValorLimiteReduzida);

            // The update passes a different login and changes only the end date, TxReduzida (0.1
            // to 0.2) and the limit. This checks that those fields are rewritten while the ID
            // stays the same.
            bo.AlterarAliquotaIOF(incluida.ID, new DateTime(2030, 1, 1), new DateTime(2031, 6, 30), 0.38, 0.0082, 3, 0.38, 0.0041, 1.5, 0.2, 40000, login + "a");
            AliquotaIOF alterada = bo.ConsultarAliquitaIOF(incluida.ID);
            Assert.Equal(new DateTime(2031, 6, 30), alterada.DataFinal);
            Assert.Equal(0.2, alterada.TxReduzida);
            Assert.Equal(login + "a", alterada.UsuarioAlteracao);
            // The update login goes to UsuarioAlteracao, and UsuarioCadastro keeps the login from
            // the insert.
            Assert.Equal(login, alterada.UsuarioCadastro);
        }
    }

    public class CotacaoTests
    {
        [Fact]
        public void IncluiConsultaEAlteraCotacao()
        {
            BoCotacao bo = new BoCotacao();
            int indexador = BancoTeste.Numero();
            // The two quotations for the same indexer follow each other in time: the first is
            // valid from Jan 1 to Feb 1, the second from Feb 1 to Mar 1.
            Cotacao cotacao = new Cotacao { CodigoIndexador = indexador, DataValidade = new DateTime(2030, 2, 1), DataInicio = new DateTime(2030, 1, 1), Taxa = 1.1, ValorAcumulado = 101.1 };
            bo.IncluirCotacao(cotacao);
            bo.IncluirCotacao(new Cotacao { CodigoIndexador = indexador, DataValidade = new DateTime(2030, 3, 1), DataInicio = new DateTime(2030, 2, 1), Taxa = 1.2, ValorAcumulado = 102.3 });

            cotacao.Taxa = 1.5;
            cotacao.ValorAcumulado = 101.5;
            // The same object is reused, so the update is expected to find the first quotation by
            // the fields still set on it, not by any returned key.
            bo.AlterarCotacao(cotacao);

            // A query for Feb 1 must return the first quotation, whose DataValidade is Feb 1, not
            // the second one, whose DataInicio is Feb 1. The DataInicio assertion confirms which
            // row came back.
            Cotacao lida = bo.ConsultarCotacao(indexador, new DateTime(2030, 2, 1));
            Assert.Equal(1.5, lida.Taxa);
            Assert.Equal(101.5, lida.ValorAcumulado);
            Assert.Equal(new DateTime(2030, 1, 1), lida.DataInicio);
            // No quotation has a DataValidade on Apr 1, so the lookup returns null rather than
            // throwing.
            Assert.Null(bo.ConsultarCotacao(indexador, new DateTime(2030, 4, 1)));
            // The list must hold the updated rate 1.5 first and 1.2 second, which fixes both the
            // ordering and that the update replaced 1.1 instead of adding a row.
            Assert.Equal(new[] { 1.5, 1.2 }, bo.ConsultarListaCotacao(indexador).Select(c => c.Taxa));
        }
    }

    public class IndexadorTests
    {
        [Fact]
        public void IncluiConsultaEAlteraIndexador()
        {
            BoIndexador bo = new BoIndexador();
            int codigo = BancoTeste.Numero();
            Indexador indexador = new Indexador { CodigoIndexador = codigo, NomeIndexador = "CDI " + codigo, TipoDeCalculo = "E", TPSC = "C", DUDC = "U", PREPOS = "P" };
            bo.IncluirIndexador(indexador);

            indexador.NomeIndexador = "IPCA " + codigo;
            indexador.TPSC = "S";
            // The whole object is sent back, so DUDC keeps "U" while the name and TPSC change; the
            // read below checks both kinds of field.
            bo.AlterarIndexador(indexador);

            Indexador lido = bo.ConsultarIndexador(codigo);
            Assert.Equal("IPCA " + codigo, lido.NomeIndexador);
            Assert.Equal("S", lido.TPSC);
            Assert.Equal("U", lido.DUDC);
            Assert.Contains(bo.ConsultarIndexadoresLista(), i => i.CodigoIndexador == codigo);
            // The negated code belongs to no indexer, and the lookup must answer null.
            Assert.Null(bo.ConsultarIndexador(-codigo));
        }
    }

    public class ModalidadeTests
    {
        [Fact]
        public void IncluiDevolveCodigoEConsultaEAltera()
        {
            BoModalidade bo = new BoModalidade();
            string descricao = "Mod " + BancoTeste.Numero();
            // Every field is set explicitly except BaseCalculoJuros, whose value on read is
            // checked separately below.
            Modalidade modalidade = new Modalidade
            {
                DescricaoModalidade = descricao, Mora_TipoDeCalculo = 1, Mora_CodigoIndexador = 2, Mora_TaxaDeJuros = 1.5, Mora_TipoSC = "S",
                Multa_TipoDeCalculo = "P", Multa_TaxaDeJuros = 2, Multa_Prazo = 5, Multa_CodigoIndexador = 3, IOC_Vencido = "S", TipoDeProduto = 4,
                TipoDeTaxaDeApropriacaoSC = "C", PermiteCessao = true, TipoTaxaDesagio = "M", Aquisicao = true, Contabiliza = false,
                CodigoModalidadeCIP = Modalidade.CdMdldCIP.AquisicaoBens_Veiculos, ContasCOSIF = "1.6.1", TipoCalcSaldoDevedor = Modalidade.TipoCalcSaldoDev.DesagioVlrFaceTxAD
            };

            // IncluirModalidade returns the generated code; the object itself carries none.
            int codigo = bo.IncluirModalidade(modalidade);
            Assert.True(codigo > 0);
            // Inserting the same object again must produce a new, different code, so repeated
            // inserts never reuse or overwrite a row.
            Assert.NotEqual(codigo, bo.IncluirModalidade(modalidade));

            Modalidade lida = bo.ConsultarModalidade(codigo);
            Assert.Equal(descricao, lida.DescricaoModalidade);
            Assert.Equal(1.5, lida.Mora_TaxaDeJuros);
            Assert.True(lida.PermiteCessao);
            Assert.True(lida.Aquisicao);
            Assert.False(lida.Contabiliza);
            Assert.Equal(Modalidade.CdMdldCIP.AquisicaoBens_Veiculos, lida.CodigoModalidadeCIP);
            Assert.Equal(Modalidade.TipoCalcSaldoDev.DesagioVlrFaceTxAD, lida.TipoCalcSaldoDevedor);
            // BaseCalculoJuros was never assigned, yet 360 is expected on read.
            Assert.Equal(360, lida.BaseCalculoJuros);

            lida.DescricaoModalidade = descricao + " alt";
            lida.PermiteCessao = false;
            lida.CodigoModalidadeCIP = Modalidade.CdMdldCIP.Consignado;
            // The object read back is modified and saved, so the update works on a fully loaded
            // record.
            bo.AlterarModalidade(lida);

            Assert.Equal(descricao + " alt", bo.ConsultarDescricaoModalidade(codigo));
            Assert.False(bo.ConsultarModalidade(codigo).PermiteCessao);
            Assert.Equal(Modalidade.CdMdldCIP.Consignado, bo.ConsultarModalidade(codigo).CodigoModalidadeCIP);
            Assert.Contains(bo.ConsultarModalidadeLista(), m => m.CodigoModalidade == codigo);
            Modalidades combo = bo.ConsultarModalidadesCombo();
            // The combo list starts with an entry whose code is 0, ahead of the stored modalities.
            Assert.Equal(0, combo[0].CodigoModalidade);
            Assert.Contains(combo, m => m.CodigoModalidade == codigo);
            Assert.Null(bo.ConsultarModalidade(-1));
        }
    }

    public class HistoricoFinanceiroTests
    {
        [Fact]
        public void IncluiConsultaListaEAltera()
        {
            BoHistoricoFinanceiro bo = new BoHistoricoFinanceiro();
            int codigo = BancoTeste.Numero();
            // The last argument, the linked lancamento code, starts at 0 and is changed to 7 by
            // the update below.
            bo.IncluirHistoricoFinanceiro(codigo, "Hist " + codigo, TipoSituacao.Ativo, TipoHistoricoFinanceiro.Credito, TipoHistoricoLiberacao.Estorno, 0);

            HistoricoFinanceiro lido = bo.ConsultarHistoricoFinanceiro(codigo);
            // TipoSituacao.Ativo is read back as Status true; the update to Inativo must give
            // false.
            Assert.True(lido.Status);
            Assert.Equal(TipoHistoricoFinanceiro.Credito, lido.TipoEntradaSaida);
            Assert.Equal(TipoHistoricoLiberacao.Estorno, lido.TipoHistoricoLiberacao);
            Assert.Contains(bo.ConsultarListaHistoricoFinanceiro(TipoSituacao.Ativo, TipoHistoricoFinanceiro.Credito), h => h.Codigo == codigo);
            // The list filters on entry type, so a Credito history must not appear when Debito is
            // requested.
            Assert.DoesNotContain(bo.ConsultarListaHistoricoFinanceiro(TipoSituacao.Ativo, TipoHistoricoFinanceiro.Debito), h => h.Codigo == codigo);

            // The update rewrites every field passed: description, situation, type, liberation
            // type and lancamento code.
            bo.AlterarHistoricoFinanceiro(codigo, "Alt " + codigo, TipoSituacao.Inativo, TipoHistoricoFinanceiro.Lancamento, TipoHistoricoLiberacao.Liberacao, 7);
            lido = bo.ConsultarHistoricoFinanceiro(codigo);
            Assert.Equal("Alt " + codigo, lido.Descricao);
            Assert.False(lido.Status);
            Assert.Equal(TipoHistoricoFinanceiro.Lancamento, lido.TipoEntradaSaida);
            Assert.Equal(7, lido.CodigoHFLancamento);
            Assert.Null(bo.ConsultarHistoricoFinanceiro(-codigo));
        }

        [Fact]
        public void CodigoDeLancamentoJaUsadoEmOutroHistorico()
        {
            BoHistoricoFinanceiro bo = new BoHistoricoFinanceiro();
            int codigo = BancoTeste.Numero();
            int lancamento = BancoTeste.Numero();
            bo.IncluirHistoricoFinanceiro(codigo, "Estorno " + codigo, TipoSituacao.Ativo, TipoHistoricoFinanceiro.Debito, TipoHistoricoLiberacao.Estorno, lancamento);

            // Another history (codigo + 1) asking for the lancamento already held by codigo gets
            // true.
            Assert.True(bo.HistFinJaExisteEmOutroCodLancamento(codigo + 1, lancamento));
            // The history that already owns the lancamento is excluded from the check, so it gets
            // false.
            Assert.False(bo.HistFinJaExisteEmOutroCodLancamento(codigo, lancamento));
        }
    }

    public class OcorrenciaTests
    {
        [Fact]
        public void MantemTiposELancamentos()
        {
            BoOcorrencia bo = new BoOcorrencia();
            string descricao = "Ocor " + BancoTeste.Numero();
            // IncluirOcorrencia generates and returns the code of the new occurrence type.
            int codigo = bo.IncluirOcorrencia(descricao);
            Assert.True(codigo > 0);

            bo.AlterarOcorrencia(codigo, descricao + " alt");
            Assert.Equal(descricao + " alt", Assert.Single(bo.ConsultarOcorrencias(codigo, "")).Descricao);
            Ocorrencias combo = bo.ConsultarOcorrenciasCombo();
            Assert.Equal(0, combo[0].Codigo);
            Assert.Contains(combo, o => o.Codigo == codigo);

            string operacao = "OP" + BancoTeste.Numero();
            DateTime dataOcorrencia = new DateTime(2030, 5, 10);
            // Of the two trailing numbers, only the 3 is checked later, as NumeroParcela.
            int lancamento = bo.IncluirLancamentoOcor(codigo, operacao, dataOcorrencia, "obs", 12, 3);
            Assert.True(lancamento > 0);

            // A code of 0 finds the entry by operation and occurrence date alone; exactly one
            // entry must match.
            LancamentoOcorrencia lido = Assert.Single(bo.ConsultarLancamentosOcor(0, operacao, dataOcorrencia));
            Assert.Equal(lancamento, lido.Codigo);
            Assert.Equal(descricao + " alt", lido.DescricaoOcorrencia);
            Assert.Equal(3, lido.NumeroParcela);
            // DataLancamento is not passed in but comes back as today's date, so the insert stamps
            // it.
            Assert.Equal(DateTime.Today, lido.DataLancamento.Date);
            // A date one day off matches nothing, so the occurrence date takes part in the query.
            Assert.Empty(bo.ConsultarLancamentosOcor(0, operacao, dataOcorrencia.AddDays(1)));

            // The entry must be deleted before its type. The next test shows that deleting a type
            // with entries throws.
            bo.ExcluirLancamentoOcor(lancamento, operacao, 3, codigo, dataOcorrencia);
            Assert.Empty(bo.ConsultarLancamentosOcor(lancamento, operacao, DateTime.MinValue));
            bo.ExcluirOcorrencia(codigo);
            Assert.Empty(bo.ConsultarOcorrencias(codigo, ""));
        }

        [Fact]
        public void TipoComLancamentosNaoPodeSerExcluido()
        {
            BoOcorrencia bo = new BoOcorrencia();
            int codigo = bo.IncluirOcorrencia("Ocor " + BancoTeste.Numero());
            // This call passes one argument fewer than the one in the previous test and still
            // creates an entry tied to the type.
            bo.IncluirLancamentoOcor(codigo, "OP" + BancoTeste.Numero(), DateTime.Today, "obs", 1);

            // Assert.Throws requires exactly System.Exception, not a subclass, and the message
            // must mention existing entries.
            Exception erro = Assert.Throws<Exception>(() => bo.ExcluirOcorrencia(codigo));
            Assert.Contains("já existem lançamentos", erro.Message);
            // The failed delete leaves the occurrence type stored.
            Assert.Single(bo.ConsultarOcorrencias(codigo, ""));
        }
    }

    /// <summary>
    /// Os parâmetros são uma linha única e o mapa QI é trocado inteiro: os testes ficam numa só classe (não correm juntos).
    /// </summary>
    public class ParametrosTests
    {
        [Fact]
        public void AtualizaEConsultaParametrosEMapaQI()
        {
            int numero = BancoTeste.Numero();
            ParametrosGerais gerais = new ParametrosGerais { Cnpj = "12345678000199", NomeInstituicao = "Inst " + numero, URLQiTech = "https://qi/" + numero, ApiKeyQiTech = "k" + numero };
            // AtualizarParametros reports success as a bool instead of throwing.
            Assert.True(new BoParametrosBack().AtualizarParametros(gerais));

            BoParametrosHistFinQI boQI = new BoParametrosHistFinQI();
            boQI.Alterar(new ParametrosHistFinQILista { new ParametrosHistFinQI { TipoPagamento = "BOLETO", HistoricoFinanceiro = numero } });
            // Alterar replaces the whole mapping, so the first BOLETO entry (numero) must vanish,
            // not sit beside the new one (numero + 1).
            boQI.Alterar(new ParametrosHistFinQILista
            {
                new ParametrosHistFinQI { TipoPagamento = "BOLETO", HistoricoFinanceiro = numero + 1 },
                new ParametrosHistFinQI { TipoPagamento = "PIX", HistoricoFinanceiro = numero + 2 }
            });
            // Exactly two rows remain, in the order BOLETO then PIX, with the codes from the
            // second call only.
            Assert.Equal(new[] { numero + 1, numero + 2 }, boQI.Consultar().Select(p => p.HistoricoFinanceiro));

            // BoParametrosBack.Consultar returns both the general parameters and the QI mapping
            // written through the other Bo.
            ParametrosBack lidos = new BoParametrosBack().Consultar();
            Assert.Equal("Inst " + numero, lidos.Parametros.NomeInstituicao);
            Assert.Equal("k" + numero, lidos.Parametros.ApiKeyQiTech);
            Assert.Equal(new[] { "BOLETO", "PIX" }, lidos.ParametrosHistFinQILista.Select(p => p.TipoPagamento));
        }

        [Fact]
        public void AtualizarParametrosRecusadoDaFalso()
        {
            BoParametrosBack bo = new BoParametrosBack();
            string nome = "Inst " + BancoTeste.Numero();
            Assert.True(bo.AtualizarParametros(new ParametrosGerais { Cnpj = "12345678000199", NomeInstituicao = nome }));

            // A null Cnpj makes the update return false instead of throwing.
            Assert.False(bo.AtualizarParametros(new ParametrosGerais { Cnpj = null, NomeInstituicao = "outra" }));
            // The refused update leaves the stored name from the earlier successful update
            // unchanged.
            Assert.Equal(nome, bo.Consultar().Parametros.NomeInstituicao);
        }
    }
}
