/*
 * Integration tests drive the business objects for external data against a MySQL database through
 * the BancoTeste helpers. They cover stored CrediLink XML answers, the source consultation log,
 * the restrictive list, the do-not-disturb phone list, Dock line records, payment and gloss file
 * capture, and reconciliation agreements with their shipments. Capture files go into the folder
 * the server reports in @@secure_file_priv. Payment and gloss captures receive a SERVICOS id whose
 * NOMEARQUIVO parameter names that file. Tests build their keys from BancoTeste.Numero and check
 * results through the business methods or direct SQL reads filtered by those keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// Arquivos das capturas (na pasta que o servidor lê) e serviços que os apontam, gravados por SQL.
    /// </summary>
    internal static class ArquivosExternos
    {
        /// <summary>
        /// Writes pConteudo to the server-readable folder as prefix_number.txt and returns only the
        /// bare name, which is what the service parameter and the do-not-disturb capture receive.
        /// For example, prefix "pgto" and number 42 give "pgto_42.txt".
        /// </summary>
        public static string Gravar(string pPrefixo, string pConteudo)
        {
            // The numbered suffix gives each test its own file, so a later capture of the same
            // content is not rejected as already downloaded.
            string nome = pPrefixo + "_" + BancoTeste.Numero() + ".txt";
            File.WriteAllText(Caminho(nome), pConteudo);
            return nome;
        }

        /// <summary>O arquivo pNome na pasta que o servidor lê.</summary>
        public static string Caminho(string pNome)
        {
            // @@secure_file_priv is the MySQL setting that names the directory where file import
            // and export are allowed, so the file is placed where the database side can read it.
            return Path.Combine(Convert.ToString(BancoTeste.Valor("SELECT @@secure_file_priv")), pNome);
        }

        /// <summary>
        /// Creates a service request of type pTipo that points at a file, and returns the new
        /// service id that the capture methods take.
        /// </summary>
        public static int Servico(TipoServico pTipo, string pNomeArquivo)
        {
            // Both statements run in one call, so LAST_INSERT_ID returns the id of the SERVICOS
            // row just inserted with status '1' and login 'teste'.
            int id = Convert.ToInt32(BancoTeste.Valor("INSERT INTO SERVICOS (SETPSERV, SESTATUS, SEDTHRSOL, SELOGIN) VALUES (@p0, '1', NOW(), 'teste'); SELECT LAST_INSERT_ID();", (int)pTipo));
            // The parameter row needs the service id, so it can only be written after the insert
            // above has returned it.
            BancoTeste.Executar("INSERT INTO SERVICOS_PARAMETROS (SPIDSERV, SPCAMPO, SPVALOR) VALUES (@p0, 'NOMEARQUIVO', @p1)", id, pNomeArquivo);
            return id;
        }
    }

    /// <summary>
    /// Stores CrediLink XML answers and reads them back as typed objects chosen by query method.
    /// </summary>
    public class CrediLinkTests
    {
        [Fact]
        public void GuardaXmlEDevolveObjetoTipado()
        {
            BoCrediLink bo = new BoCrediLink();
            string chave = "fulano" + BancoTeste.Numero() + "@teste.com";
            // Two answers are stored under the same e-mail key. The first has a CONTADOR element
            // and the second does not, so both shapes of REGISTRO must parse.
            bo.IncluirConsultaCrediLink("teste", MetodosCrediLink.Email, chave, "<RESULTADO><REGISTRO><CONTADOR>1</CONTADOR><NOME>Fulano</NOME></REGISTRO><MSG>ok</MSG></RESULTADO>");
            bo.IncluirConsultaCrediLink("teste", MetodosCrediLink.Email, chave, "<RESULTADO><REGISTRO><NOME>Beltrano</NOME></REGISTRO></RESULTADO>");

            // With two entries stored, index 1 returns the first (Fulano, with MSG mapped to
            // Mensagem), index 0 returns the second (Beltrano), and index 3 returns null.
            CrediLinkEmail primeira = bo.ConsultaCrediLinkEmail(chave, 1);
            Assert.Equal("Fulano", primeira.Registro.Nome);
            Assert.Equal("ok", primeira.Mensagem);
            Assert.Equal("Beltrano", bo.ConsultaCrediLinkEmail(chave, 0).Registro.Nome);
            Assert.Null(bo.ConsultaCrediLinkEmail(chave, 3));

            // The history lookup for today returns an object typed by the method, here
            // CrediLinkEmail, holding the most recent answer.
            CrediLinkEmail historico = Assert.IsType<CrediLinkEmail>(bo.ConsultarHistorico("teste", MetodosCrediLink.Email, chave, DateTime.Today));
            Assert.Equal("Beltrano", historico.Registro.Nome);
        }

        [Fact]
        public void CadaMetodoLeOSeuTipo()
        {
            BoCrediLink bo = new BoCrediLink();
            string chave = BancoTeste.Numero().ToString();
            foreach (MetodosCrediLink metodo in new[] { MetodosCrediLink.CpfCnpj, MetodosCrediLink.Telefone, MetodosCrediLink.Comercial,
                                                        MetodosCrediLink.VeiculosPlaca })
                bo.IncluirConsultaCrediLink("teste", metodo, chave, "<RESULTADO></RESULTADO>");
            // The Completo method uses a different XML root, credilink_webservice, and CodigoErro
            // is read back as the integer 7.
            bo.IncluirConsultaCrediLink("teste", MetodosCrediLink.Completo, chave, "<credilink_webservice><CodigoErro>7</CodigoErro></credilink_webservice>");

            Assert.NotNull(bo.ConsultaCrediLinkCpfCnpj(chave, 0));
            Assert.Equal(7, bo.ConsultaCrediLinkCompleto(chave, 0).CodigoErro);
            Assert.NotNull(bo.ConsultaCrediLinkTelefone(chave, 0));
            Assert.NotNull(bo.ConsultaCrediLinkComercial(chave, 0));
            // The vehicle lookup is selected by method. The plate entry is found, while
            // VeiculosChassi under the same key gives null because nothing was stored for that
            // method.
            Assert.NotNull(bo.ConsultaCrediLinkVeiculos(MetodosCrediLink.VeiculosPlaca, chave, 1));
            Assert.Null(bo.ConsultaCrediLinkVeiculos(MetodosCrediLink.VeiculosChassi, chave, 0));
            Assert.IsType<CrediLinkVeiculos>(bo.ConsultarHistorico("teste", MetodosCrediLink.VeiculosPlaca, chave, DateTime.Today));
        }
    }

    /// <summary>
    /// Records a source consultation and reads it back by key, by id and as a filtered list.
    /// </summary>
    public class ConsultaFonteTests
    {
        [Fact]
        public void RegistraELeConsultas()
        {
            BoConsultaFonte bo = new BoConsultaFonte();
            int promotora = BancoTeste.Numero();
            string cpf = BancoTeste.Numero().ToString();
            // The consultation is stored for this promotora with 7 as the second argument. The
            // lookups below must repeat both values to find it.
            bo.IncluirConsulta(promotora, 7, "usuario", 3, 1, "2030-12-31", TipoConsultaFonte.CrediLink, MetodoConsultaFonte.CpfCnpj, cpf, "", "");

            ConsultaFonte consulta = bo.ConsultarBase(promotora, 7, TipoConsultaFonte.CrediLink, MetodoConsultaFonte.CpfCnpj, cpf, "", "");
            Assert.Equal(cpf, consulta.Chave1);
            Assert.Equal(TipoConsultaFonte.CrediLink, consulta.TipoConsultaFonte);
            // Changing only the second argument from 7 to 8 makes the lookup return null.
            Assert.Null(bo.ConsultarBase(promotora, 8, TipoConsultaFonte.CrediLink, MetodoConsultaFonte.CpfCnpj, cpf, "", ""));

            Assert.Equal("usuario", bo.ConsultarID(consulta.ID).Usuario);
            // An id that does not exist returns null rather than throwing.
            Assert.Null(bo.ConsultarID(-1));
            Assert.Equal(consulta.ID, Assert.Single(bo.ConsultarListaDeConsultas("login", promotora, "usuario", MetodoConsultaFonte.CpfCnpj, "", "", "")).ID);
            // The list is filtered by user, so asking for "outro" returns an empty list, not null.
            Assert.Empty(bo.ConsultarListaDeConsultas("login", promotora, "outro", MetodoConsultaFonte.CpfCnpj, "", "", ""));
        }
    }

    /// <summary>
    /// Keeps a numbered history for each CPF/CNPJ, where the current state is the highest sequence.
    /// </summary>
    public class ListaRestritivaTests
    {
        [Fact]
        public void GuardaHistoricoEExportaOAtual()
        {
            BoListaRestritiva bo = new BoListaRestritiva();
            string cpf = BancoTeste.Numero().ToString();
            bo.IncluirListaRestritiva(cpf, TipoSituacao.Ativo, "INC", "login", "fraude");
            // A second entry for the same CPF makes sequence 2 and becomes the current state.
            bo.IncluirListaRestritiva(cpf, TipoSituacao.Inativo, "EXC", "login", "liberado");

            ListaRestritiva atual = bo.ConsultaCpfCnpj(cpf);
            Assert.Equal(TipoSituacao.Inativo, atual.Situacao);
            Assert.Equal(2, atual.NrSeq);
            Assert.Equal("EXC", atual.TipoCommando);
            // History comes newest first: sequence 2, then 1.
            Assert.Equal(new[] { 2, 1 }, bo.ConsultaHistoricoCpfCnpj(cpf).Select(l => l.NrSeq));
            // An unknown CPF gives null history instead of an empty list.
            Assert.Null(bo.ConsultaHistoricoCpfCnpj(cpf + "9"));

            // The CSV dataset exports only the current row for each CPF, so exactly one row
            // matches. Its LRSTATUS is "N" because the latest entry is Inativo.
            DataRow linha = Assert.Single(bo.GetDataSetToCSV("login").Tables[0].Rows.Cast<DataRow>(), r => (string)r["LRCGC"] == cpf);
            Assert.Equal("N", linha["LRSTATUS"]);
        }

        [Fact]
        public void SoEntradaAtivaBarraOCpf()
        {
            BoListaRestritiva bo = new BoListaRestritiva();
            string ativo = BancoTeste.Numero().ToString();
            string inativo = BancoTeste.Numero().ToString();
            bo.IncluirListaRestritiva(ativo, TipoSituacao.Ativo, "INC", "login", "fraude");
            bo.IncluirListaRestritiva(inativo, TipoSituacao.Inativo, "INC", "login", "liberado");

            // Validation returns false only for a CPF whose entry is active. An inactive entry and
            // a CPF never listed both pass with true.
            Assert.False(bo.ValidarCPFListaRestritiva(ativo));
            Assert.True(bo.ValidarCPFListaRestritiva(inativo));
            Assert.True(bo.ValidarCPFListaRestritiva(BancoTeste.Numero().ToString()));
        }
    }

    /// <summary>
    /// Do-not-disturb phone list: insertion, lookup, removal with an audit record, filter lists,
    /// file capture and CSV extraction.
    /// </summary>
    public class NaoPerturbeTests
    {
        private static string Telefone()
        {
            // "D9" zero-pads the number to nine digits after the leading 9. For example, 4321
            // becomes "9000004321".
            return "9" + BancoTeste.Numero().ToString("D9");
        }

        [Fact]
        public void IncluiConsultaExcluiEListaFiltros()
        {
            BoNaoPerturbe bo = new BoNaoPerturbe();
            string telefone = Telefone();
            bo.IncluirTelefoneNaoPerturbe(telefone, "12345678901", "SAC", "Empresa", 5);

            // The lookup matches on both the phone and the second argument. A different second
            // value ("99999999999") returns null, and the block date is today.
            NaoPerturbe np = bo.ConsultarTelefoneNaoPerturbe(telefone, "12345678901");
            Assert.Equal("SAC", np.Origem);
            Assert.Equal(5, np.CodigoUsuario);
            Assert.Equal(DateTime.Today, np.DataBloqueio.Date);
            Assert.Null(bo.ConsultarTelefoneNaoPerturbe(telefone, "99999999999"));

            // Removal takes the code of the user who removed it. That code, 6, is written to
            // NAOPERTURBE_EXCLUSAO, separate from the code 5 given at insertion.
            bo.ExcluirTelefoneNaoPerturbe(telefone, 6);
            Assert.Null(bo.ConsultarTelefoneNaoPerturbe(telefone, ""));
            Assert.Equal(6L, Convert.ToInt64(BancoTeste.Valor("SELECT NECODUSU FROM NAOPERTURBE_EXCLUSAO WHERE NETELEFONE = @p0", telefone)));

            string tipo = "T" + BancoTeste.Numero();
            // The type is numbered so that the query returns only these two rows, expected in the
            // order PROCON, SAC, each carrying the type it was asked for.
            BancoTeste.Executar("INSERT INTO FILTROS_NAOPERTURBE (FLNPTIPO, FLNPDESCR) VALUES (@p0, 'PROCON'), (@p0, 'SAC')", tipo);
            List<FiltrosNaoPerturbe> filtros = bo.ConsultarFiltrosNaoPerturbe(tipo);
            Assert.Equal(new[] { "PROCON", "SAC" }, filtros.Select(f => f.Codigo));
            Assert.All(filtros, f => Assert.Equal(tipo, f.TipoFiltro));
        }

        [Fact]
        public void TelefoneJaListadoNaoEntraDeNovo()
        {
            BoNaoPerturbe bo = new BoNaoPerturbe();
            string telefone = Telefone();
            bo.IncluirTelefoneNaoPerturbe(telefone, "1", "SAC", "Empresa", 5);

            // A phone already listed is rejected with a plain Exception, even when the second
            // value and the company differ.
            Exception erro = Assert.Throws<Exception>(() => bo.IncluirTelefoneNaoPerturbe(telefone, "2", "SAC", "Outra", 5));
            Assert.Equal("Telefone já cadastrado na lista Não Perturbe!", erro.Message);
        }

        [Fact]
        public void CapturaArquivoUmaVez()
        {
            BoNaoPerturbe bo = new BoNaoPerturbe();
            string telefone = Telefone();
            // One semicolon-separated record is followed by an empty line. The capture must skip
            // that blank line for the single record to load.
            string nome = ArquivosExternos.Gravar("np", telefone + ";123;Empresa;PROCON;2024-01-10;2024-02-10\r\n\r\n");

            bo.CapturarArquivoNaoPerturbe(nome);
            NaoPerturbe np = bo.ConsultarTelefoneNaoPerturbe(telefone, "123");
            // Captured rows are marked with entry type "A", and the start-of-block date comes from
            // the sixth field, 2024-02-10.
            Assert.Equal("A", np.TipoLancamento);
            Assert.Equal(new DateTime(2024, 2, 10), np.DataInicioBloqueio);

            // A second capture of the same file name is refused with "Arquivo já baixado!". A
            // missing file fails with a message starting "Arquivo não encontrado".
            Assert.Equal("Arquivo já baixado!", Assert.Throws<Exception>(() => bo.CapturarArquivoNaoPerturbe(nome)).Message);
            Assert.StartsWith("Arquivo não encontrado", Assert.Throws<Exception>(() => bo.CapturarArquivoNaoPerturbe("nao_existe.txt")).Message);
        }

        [Fact]
        public void ExtraiCsvComBcp()
        {
            // cmd.exe e BCP.exe: os substitutos de stubs/hosts; cmd.exe é procurado no PATH.
            string hosts = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/hosts"));
            // The stub folder is prepended only when it is absent, so repeated runs in the same
            // process do not keep growing PATH.
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.Split(Path.PathSeparator).Contains(hosts))
                Environment.SetEnvironmentVariable("PATH", hosts + Path.PathSeparator + path);

            BoNaoPerturbe bo = new BoNaoPerturbe();
            string telefone = Telefone();
            // A numbered origin narrows the extraction to this test's phone, so the output must
            // contain exactly one line.
            string origem = "O" + BancoTeste.Numero();
            bo.IncluirTelefoneNaoPerturbe(telefone, "123", origem, "Empresa", 5);
            string pasta = Directory.CreateTempSubdirectory("np").FullName;

            // A login containing an apostrophe is passed through to the extraction. The method
            // returns a file name relative to the target folder.
            string arquivo = Path.Combine(pasta, bo.ExtrairArquivoNaoPerturbe(hosts, pasta, "o'login", origem, telefone.Substring(0, 2)));
            // Polls up to 100 times at 100 ms, about 10 seconds, until the file exists and ends
            // with a line break, because the output may still be written after the call returns.
            for (int i = 0; i < 100 && !(File.Exists(arquivo) && File.ReadAllText(arquivo).EndsWith("\n")); i++)
                Thread.Sleep(100);

            string linha = Assert.Single(File.ReadAllLines(arquivo));
            // Fields come out comma-separated as phone, second value, company, origin, followed by
            // further columns that are not checked.
            Assert.StartsWith(telefone + ",123,Empresa," + origem + ",", linha);
        }
    }

    /// <summary>
    /// Writes one monetary line and one cardholder line under a numbered file id, and reads
    /// selected columns back by SQL.
    /// </summary>
    public class DockTests
    {
        [Fact]
        public void GravaLinhasMonetarioEPortador()
        {
            BoDock bo = new BoDock();
            int idArquivo = BancoTeste.Numero();
            bo.IncluirLinhaDockMonetario(idArquivo, 1, DateTime.Today, "123", "CCB", "CTRL1", 1000, 1200, "900", "2024-01-01", "2024-02-01",
                "2025-01-01", "12", 100, "2024-01-01", "2024-02-01", 10, 2.5, 1, 2, 2.5, 34.5, 3, 42.6, 30, "Loja");
            bo.IncluirLinhaDockPortador(idArquivo, 2, DateTime.Today, "123", "SP", "Fulano", "S", "M", "BR", "Mae", "Pai", new DateTime(1980, 5, 1),
                "Campinas", "SP", "Analista", 5000, "Empresa", "11", "33334444", "11", "999998888", "f@t.com", "RG", "123", "SSP",
                new DateTime(2000, 1, 1), "SP", "Rua A", "10", "", "Centro", "Campinas", "12/30", "5555", 3000);

            Assert.Equal("CTRL1", BancoTeste.Valor("SELECT DMNRCONTROLE FROM DOCK_MONETARIO WHERE DMIDARQ = @p0 AND DMNRLINHA = 1", idArquivo));
            // The annual CET written as 42.6 is read back as a double and compared exactly.
            Assert.Equal(42.6, BancoTeste.Valor("SELECT DMCETANUAL FROM DOCK_MONETARIO WHERE DMIDARQ = @p0", idArquivo));
            Assert.Equal(3000.0, BancoTeste.Valor("SELECT DPLIMITEGLOBAL FROM DOCK_PORTADOR WHERE DPIDARQ = @p0 AND DPNRLINHA = 2", idArquivo));
        }
    }

    /// <summary>
    /// Payment file capture through a service request, the confirmation details and report it
    /// produces, and cancellation of a capture.
    /// </summary>
    public class ConciliacaoTests
    {
        [Fact]
        public void CapturaRelataECancela()
        {
            BoConciliacao bo = new BoConciliacao();
            // The two lines use different decimal separators, "100.50" and "50,25", and both must
            // parse, to 100.5 and 50.25.
            int servico = ArquivosExternos.Servico(TipoServico.CapturaArquivoPagamento,
                ArquivosExternos.Gravar("pgto", "OPX1;1;100.50;T;C\r\nOPX1;2;50,25;P;N\r\n"));

            bo.CapturarArquivoPagamento(servico);
            // After capture, the service row's SEIDARQ holds the id of the created ARQUIVOS row,
            // and the other queries are keyed by that id.
            int arquivo = Convert.ToInt32(BancoTeste.Valor("SELECT SEIDARQ FROM SERVICOS WHERE SEIDSERV = @p0", servico));

            ParcelasConfirmacao confirmacoes = bo.ConsultarDetalhesProcessamento(arquivo);
            Assert.Equal(2, confirmacoes.Count);
            // T/C is read as Total and Confirmado, and P/N as Parcial and NaoConfirmado. Each
            // detail also records the service that captured it.
            Assert.Equal((servico, TipoMovimentoEmpregador.Total, TipoSituacaoEmpregador.Confirmado, 100.5),
                (confirmacoes[0].IDServico, confirmacoes[0].TipoMovimento, confirmacoes[0].TipoSituacao, confirmacoes[0].ValorConfirmado));
            Assert.Equal((TipoMovimentoEmpregador.Parcial, TipoSituacaoEmpregador.NaoConfirmado, 50.25),
                (confirmacoes[1].TipoMovimento, confirmacoes[1].TipoSituacao, confirmacoes[1].ValorConfirmado));
            Assert.Equal(2, bo.ConsultarRelatorioPagamento(arquivo).Tables[0].Rows.Count);

            // Cancelling removes the details and leaves the ARQUIVOS row in place with status "6".
            bo.CancelarCapturaArquivo(arquivo);
            Assert.Empty(bo.ConsultarDetalhesProcessamento(arquivo));
            Assert.Equal("6", BancoTeste.Valor("SELECT ARSTATUS FROM ARQUIVOS WHERE ARIDARQ = @p0", arquivo));
        }

        [Fact]
        public void ArquivoJaCapturadoSoVoltaDepoisDeCancelado()
        {
            BoConciliacao bo = new BoConciliacao();
            string nome = ArquivosExternos.Gravar("pgto", "OPX2;1;10;T;C\n");
            int primeiro = ArquivosExternos.Servico(TipoServico.CapturaArquivoPagamento, nome);
            int segundo = ArquivosExternos.Servico(TipoServico.CapturaArquivoPagamento, nome);
            bo.CapturarArquivoPagamento(primeiro);

            // While the first capture stands, a second service naming the same file is refused.
            Assert.Equal("Arquivo já baixado!", Assert.Throws<Exception>(() => bo.CapturarArquivoPagamento(segundo)).Message);

            bo.CancelarCapturaArquivo(Convert.ToInt32(BancoTeste.Valor("SELECT SEIDARQ FROM SERVICOS WHERE SEIDSERV = @p0", primeiro)));
            // Once the first capture is cancelled, the same name can be captured again, and the
            // second service gets its file id.
            bo.CapturarArquivoPagamento(segundo);
            Assert.NotEqual(DBNull.Value, BancoTeste.Valor("SELECT SEIDARQ FROM SERVICOS WHERE SEIDSERV = @p0", segundo));
        }

        [Fact]
        public void CapturaComLinhaInvalidaNaoFicaECorrigidaECapturada()
        {
            BoConciliacao bo = new BoConciliacao();
            // The second line has "abc" where the installment number belongs, so the whole capture
            // must fail.
            string nome = ArquivosExternos.Gravar("pgto", "OP;1;10;T;C\nOP;abc;20;T;C\n");
            int servico = ArquivosExternos.Servico(TipoServico.CapturaArquivoPagamento, nome);

            Assert.Contains("abc", Assert.ThrowsAny<Exception>(() => bo.CapturarArquivoPagamento(servico)).Message);
            // No ARQUIVOS row is left for the failed name, which lets the same service be retried
            // after the file is corrected.
            Assert.Equal(0L, BancoTeste.Valor("SELECT COUNT(*) FROM ARQUIVOS WHERE ARNOMEARQ = @p0", nome));

            File.WriteAllText(ArquivosExternos.Caminho(nome), "OP;1;10;T;C\nOP;2;20;T;C\n");
            bo.CapturarArquivoPagamento(servico);
            int arquivo = Convert.ToInt32(BancoTeste.Valor("SELECT SEIDARQ FROM SERVICOS WHERE SEIDSERV = @p0", servico));
            Assert.Equal(2, bo.ConsultarDetalhesProcessamento(arquivo).Count);
        }
    }

    /// <summary>
    /// Gloss file capture through a service request, including the duplicate and bad-line cases.
    /// </summary>
    public class GlosaTests
    {
        [Fact]
        public void CapturaGlosaUmaVez()
        {
            BoGlosa bo = new BoGlosa();
            string nome = ArquivosExternos.Gravar("glosa", "OPG1;1;80.10;Margem insuficiente\nOPG1;2;80.10;Falecimento\n");
            bo.CapturarArquivoGlosa(ArquivosExternos.Servico(TipoServico.CapturaArquivoGlosa, nome));

            // The two values of 80.10 should sum to 160.2. The comparison allows 6 decimal places
            // because the sum is a floating-point value.
            Assert.Equal(160.2, Convert.ToDouble(BancoTeste.Valor("SELECT SUM(GLVLRGLOSA) FROM GLOSA WHERE GLNOMEARQ = @p0", nome)), 6);
            int outro = ArquivosExternos.Servico(TipoServico.CapturaArquivoGlosa, nome);
            // A new service pointing at an already captured gloss file is refused.
            Assert.Equal("Arquivo já baixado!", Assert.Throws<Exception>(() => bo.CapturarArquivoGlosa(outro)).Message);
        }

        [Fact]
        public void GlosaComLinhaInvalidaNaoFicaECorrigidaECapturada()
        {
            BoGlosa bo = new BoGlosa();
            string nome = ArquivosExternos.Gravar("glosa", "OPG2;1;10;Margem\nOPG2;abc;20;Margem\n");
            int servico = ArquivosExternos.Servico(TipoServico.CapturaArquivoGlosa, nome);

            Assert.Contains("abc", Assert.ThrowsAny<Exception>(() => bo.CapturarArquivoGlosa(servico)).Message);
            // A line with "abc" aborts the capture, and no GLOSA row remains for that file name.
            Assert.Equal(0L, BancoTeste.Valor("SELECT COUNT(*) FROM GLOSA WHERE GLNOMEARQ = @p0", nome));

            File.WriteAllText(ArquivosExternos.Caminho(nome), "OPG2;1;10;Margem\nOPG2;2;20;Margem\n");
            bo.CapturarArquivoGlosa(servico);
            Assert.Equal(2L, BancoTeste.Valor("SELECT COUNT(*) FROM GLOSA WHERE GLNOMEARQ = @p0", nome));
        }
    }

    public class ConvenioConciliacaoTests
    {
        /// <summary>
        /// Inserts an agreement for ConvenioId 7 with cut-off day 25, 10 calendar days after the
        /// cut-off and layout CNAB, and returns its new id. A null end date means no end of
        /// validity.
        /// </summary>
        private static int Convenio(string pCodigo, object pFimVigencia)
        {
            return Convert.ToInt32(BancoTeste.Valor(
                "INSERT INTO CONVENIO_CONCILIACAO (ConvenioId, Codigo, Nome, CriadoEm, DiaCorte, DiasCorridosAposDataCorte, DataVigenciaFim, Layout) " +
                "VALUES (7, @p0, 'Convênio', NOW(), 25, 10, @p1, 'CNAB'); SELECT LAST_INSERT_ID();", pCodigo, pFimVigencia));
        }

        [Fact]
        public void SoConveniosVigentes()
        {
            string codigo = "C" + BancoTeste.Numero();
            Convenio(codigo, null);
            Convenio(codigo + "X", DateTime.Today.AddDays(-1));

            List<ConvenioConciliacao> ativos = new BoConvenioConciliacao().ObterConveniosAtivos();
            // Both codes start with codigo, but only the one with no end date is active. Single
            // proves that the agreement that ended yesterday is excluded.
            ConvenioConciliacao convenio = Assert.Single(ativos, c => c.Codigo.StartsWith(codigo));
            Assert.Equal((25, 10, "CNAB"), (convenio.DiaCorte, convenio.DiasCorridosAposDataCorte, convenio.Layout));
        }

        [Fact]
        public void CargaDoDashboardSomaParcelasAbertasDoProximoMes()
        {
            int convenio = Convenio("D" + BancoTeste.Numero(), null);
            int empregador = BancoTeste.Numero();
            string operacao = "OPC" + BancoTeste.Numero();
            // Day 10 of next month. For example, a run on 2025-03-18 gives 2025-03-10, plus one
            // month, 2025-04-10.
            DateTime proximoMes = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 10).AddMonths(1);
            BancoTeste.Executar("INSERT INTO CONVENIO_CONCILIACAO_EMPREGADOR VALUES (@p0, @p1)", convenio, empregador);
            BancoTeste.Executar("INSERT INTO OPERACAO (OPNROPER, OPCODEMPR) VALUES (@p0, @p1)", operacao, empregador);
            // Of the three installments, only the first is open and due next month. The second is
            // already settled and the third falls a month later.
            BancoTeste.Executar("INSERT INTO PARCELAS (PANROPER, PANRPARC, PAVLRPR, PAVLRJR, PADTVCTO, PADTLIQ) VALUES " +
                "(@p0, 1, 80, 20, @p1, NULL), (@p0, 2, 80, 20, @p1, @p1), (@p0, 3, 80, 20, @p2, NULL)", operacao, proximoMes, proximoMes.AddMonths(1));

            new BoConvenioConciliacao().EfetuarCargaDashboardConciliacao(convenio, 25, 10, out DateTime dataRemessa);

            string sql = "SELECT CONCAT_WS('|', QuantidadeParcelas, ValorTotalPagamentos, QuantidadeEmpregadores, DATE(DataRemessa), Status) " +
                "FROM REMESSA_CONCILIACAO WHERE IdConvenioConciliacao = @p0";
            // The expected row follows from that setup: 1 installment, 100 (80 principal plus 20
            // interest), 1 employer, the date returned in dataRemessa, and status 1.
            Assert.Equal("1|100|1|" + dataRemessa.ToString("yyyy-MM-dd") + "|1", BancoTeste.Valor(sql, convenio));
        }

        [Fact]
        public void RemessaPendenteMudaDeStatusEOcorrenciaEntraNoLog()
        {
            BoConvenioConciliacao bo = new BoConvenioConciliacao();
            int convenio = Convenio("R" + BancoTeste.Numero(), null);
            // A shipment inserted with status 1 is listed as pending and read back as
            // StatusRemessa.Pendente.
            BancoTeste.Executar("INSERT INTO REMESSA_CONCILIACAO (IdConvenioConciliacao, ConvenioId, CriadoEm, AnoReferencia, MesReferencia, DiaCorte, " +
                "DataRemessa, DiaVigenciaInicial, DiaVigenciaFinal, QuantidadeParcelas, ValorTotalPagamentos, Status) VALUES (@p0, 7, NOW(), 2024, 5, 25, " +
                "CURDATE(), '2024-06-01', '2024-06-30', 3, 300, 1)", convenio);

            RemessaConciliacao remessa = Assert.Single(bo.ObterRemessasPendentes(convenio));
            Assert.Equal((7, 2024, 5, 3, StatusRemessa.Pendente), (remessa.ConvenioId, remessa.AnoReferencia, remessa.MesReferencia,
                remessa.QuantidadeParcelas, remessa.Status));

            // Updating to Processada takes the shipment off the pending list and stores the file
            // id 77 in ArquivoRemessaId.
            bo.AtualizarStatusRemessa(convenio, (int)StatusRemessa.Processada, 77);
            Assert.Empty(bo.ObterRemessasPendentes(convenio));
            Assert.Equal(77, Convert.ToInt32(BancoTeste.Valor("SELECT ArquivoRemessaId FROM REMESSA_CONCILIACAO WHERE Id = @p0", remessa.Id)));

            bo.InserirOcorrenciaConciliacao(convenio, 2, "Remessa enviada");
            Assert.Equal("Remessa enviada", BancoTeste.Valor("SELECT TextoOcorrencia FROM OCORRENCIA_CONCILIACAO WHERE IdConvenioConciliacao = @p0", convenio));
        }

        [Fact]
        public void StatusVaiParaAPendenteENaoParaAUltimaCarregada()
        {
            BoConvenioConciliacao bo = new BoConvenioConciliacao();
            int convenio = Convenio("M" + BancoTeste.Numero(), null);
            // Novembro pendente e vencido; dezembro já carregado, com a data de remessa ainda por vir.
            BancoTeste.Executar("INSERT INTO REMESSA_CONCILIACAO (IdConvenioConciliacao, ConvenioId, CriadoEm, AnoReferencia, MesReferencia, DiaCorte, " +
                "DataRemessa, DiaVigenciaInicial, DiaVigenciaFinal, Status) VALUES (@p0, 7, NOW(), 2026, 11, 25, CURDATE() - INTERVAL 5 DAY, '2026-12-01', '2026-12-31', 1), " +
                "(@p0, 7, NOW(), 2026, 12, 25, CURDATE() + INTERVAL 20 DAY, '2027-01-01', '2027-01-31', 1)", convenio);
            // Only November, whose shipment date has passed, is pending. December, dated 20 days
            // ahead, is not listed.
            Assert.Equal(11, Assert.Single(bo.ObterRemessasPendentes(convenio)).MesReferencia);

            bo.AtualizarStatusRemessa(convenio, (int)StatusRemessa.Processada, 78);

            // The update changes only the pending November row, to status 2 (Processada), and
            // leaves December at 1, even though December is the most recently loaded month.
            Assert.Equal("11:2,12:1", BancoTeste.Valor("SELECT GROUP_CONCAT(MesReferencia, ':', Status ORDER BY MesReferencia) FROM REMESSA_CONCILIACAO WHERE IdConvenioConciliacao = @p0", convenio));
        }
    }
}
