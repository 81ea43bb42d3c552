/*
 * Integration tests for the service queue in BoServicos and the file records in BoArquivos. Each
 * test runs against the test database under keys made unique with BancoTeste.Numero(). The service
 * tests follow a job through its life: include, start, record returns, finish, then reprocess it,
 * find stuck jobs and replace them with new ones. The file tests cover inclusion with lines and
 * parameters, per-line and per-file processing status, pagination, lookup by name and a bucket
 * download. That download reads from a local folder given by ArquivosExternos.Caminho.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util.DML;
using Xunit;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// Covers the service lifecycle, duplicate-key handling and the recovery of stuck services.
    /// </summary>
    public class ServicosTests
    {
        /// <summary>
        /// Inclui um serviço com chave única e devolve o seu id (achado pela lista paginada).
        /// </summary>
        private static int Incluir(BoServicos pBo, TipoServico pTipo, string pChave, ServicoParametros pParametros = null)
        {
            // Assert.Single makes the test fail if the key matches anything but exactly one
            // service of the type, so the key must be new.
            pBo.IncluirServico(pTipo, "teste", pChave, pParametrosAdicionais: pParametros);
            return Assert.Single(pBo.ConsultarServicos_ListaPaginada(pTipo, pChave, null, null, null, 1, 10)).IDServico;
        }

        [Fact]
        public void IncluiIniciaFinalizaEReprocessaServico()
        {
            BoServicos bo = new BoServicos();
            string chave = "S" + BancoTeste.Numero();
            // Parameter A is passed at inclusion and B is added afterward. The listing must return
            // them in that order.
            int id = Incluir(bo, TipoServico.CapturaArquivoGlosa, chave,
                new ServicoParametros { new ServicoParametro { Campo = "A", Valor = "1" } });
            bo.IncluirParametrosServico(id, "B", "2");

            Assert.Equal(new[] { "A=1", "B=2" }, bo.ConsultarParametrosServico(id).Select(p => p.Campo + "=" + p.Valor));
            Assert.Equal(1, bo.ConsultarServicos_QtdListaPaginada(TipoServico.CapturaArquivoGlosa, chave, null, null, null));
            Assert.Contains(bo.ConsultarServicosPendentes(), s => s.IDServico == id);
            Assert.Contains(bo.ConsultarServicosNaoFinalizados(TipoServico.CapturaArquivoGlosa), s => s.IDServico == id);

            // After the start, a status query for Aguardando or EmProcessamento still finds the
            // service exactly once.
            bo.IniciarServico(id, "iniciado");
            Assert.Single(bo.ConsultarServicosPorStatus(id, TipoServico.CapturaArquivoGlosa,
                new List<StatusProcessamento> { StatusProcessamento.Aguardando, StatusProcessamento.EmProcessamento }));
            // Two returns of the same type get sequence numbers 1 and 2 in insertion order, and
            // the second can be found by type, return type and key.
            bo.IncluirServicoRetorno(id, "RET", chave + "a");
            bo.IncluirServicoRetorno(id, "RET", chave + "b");
            bo.FinalizarServico(id, StatusProcessamento.Sucesso, "feito");

            Servico servico = bo.ConsultarServico(id);
            Assert.Equal(StatusProcessamento.Sucesso, servico.StatusProcessamento);
            Assert.Equal("feito", servico.Mensagem);
            Assert.Equal(new[] { 1, 2 }, servico.DadosRetorno.Select(r => r.Sequencial));
            Assert.Equal(2, bo.ConsultarRetornoServico(TipoServico.CapturaArquivoGlosa, "RET", chave + "b").Sequencial);
            Assert.Equal(2, bo.ConsultarRetornoServico(id).Count);

            // Reprocessing puts the finished service back to Aguardando. An unknown id yields
            // null, not an empty object.
            bo.ReprocessarServico(id);
            Assert.Equal(StatusProcessamento.Aguardando, bo.ConsultarServico(id).StatusProcessamento);
            Assert.Null(bo.ConsultarServico(-1));
        }

        [Fact]
        public void AgendaFiltraListaEReprocessaPorArquivo()
        {
            BoServicos bo = new BoServicos(TiposSistema.TPSistemaCONSIG);
            string chave = "A" + BancoTeste.Numero();
            DateTime agenda = DateTime.Today.AddDays(3);
            // Three scheduled services share the same keys and differ only in proposal number (1
            // to 3), all scheduled for three days ahead.
            for (int i = 1; i <= 3; i++)
                bo.AgendarServico(TipoServico.LiquidacaoCessao, i, chave, "k2", null, null, 7, agenda, "agenda");

            // Sorting by SENRPROP descending with page 1 of size 2 gives proposals 3 and 2, each
            // keeping its schedule date.
            Servicos pagina = bo.ConsultarServicos_ListaPaginada(TipoServico.LiquidacaoCessao, 0, chave, "k2", null, null, "4",
                DateTime.Today, DateTime.Today, "agenda", 0, "SENRPROP", "desc", 1, 2);
            Assert.Equal(new[] { 3, 2 }, pagina.Select(s => s.NumeroProposta));
            Assert.All(pagina, s => Assert.Equal(agenda, s.DataHoraAgendamento));
            // A proposal filter of 2 narrows the count to a single service.
            Assert.Equal(1, bo.ConsultarServicos_QtdListaPaginada(TipoServico.LiquidacaoCessao, 2, chave, null, null, null,
                null, null, null, null, 0, "SENRPROP", "ASC"));
            // Moving that date argument to tomorrow leaves none of the three services in range.
            Assert.Equal(0, bo.ConsultarServicos_QtdListaPaginada(TipoServico.LiquidacaoCessao, 0, chave, null, null, null,
                null, DateTime.Today.AddDays(1), null, null, 0));

            int idArquivo = new BoArquivos().IncluirArquivo(TipoArquivo.Cessao, chave, 0, "teste", null, null, null, null, null);
            int id = pagina[0].IDServico;
            // The service is tied to the file by a direct update, because this test does not set
            // the link through BoServicos.
            BancoTeste.Executar("UPDATE SERVICOS SET SEIDARQ = @p0 WHERE SEIDSERV = @p1", idArquivo, id);
            bo.IniciarServico(id, "iniciado");
            // Reprocessing by file id must put the linked started service back to Aguardando and
            // move its schedule from three days ahead to no later than now.
            bo.ReprocessarServicoPorArquivo(idArquivo);
            Servico servico = bo.ConsultarServico(id);
            Assert.Equal(StatusProcessamento.Aguardando, servico.StatusProcessamento);
            Assert.True(servico.DataHoraAgendamento <= DateTime.Now);
        }

        [Fact]
        public void MesmaChaveNaoFinalizadaDaAvisoSalvoEsteiraProposta()
        {
            BoServicos bo = new BoServicos();
            string chave = "D" + BancoTeste.Numero();
            int id = Incluir(bo, TipoServico.CapturaArquivoPagamento, chave);

            // A second inclusion with the same key, while the first is unfinished, throws a
            // warning whose message carries the key followed by ";;;;0".
            MsgWarningException aviso = Assert.Throws<MsgWarningException>(() =>
                bo.IncluirServico(TipoServico.CapturaArquivoPagamento, "teste", chave));
            Assert.Contains(chave + ";;;;0", aviso.Message);

            // Once the first service has finished, even with Erro, the same key is accepted again.
            bo.FinalizarServico(id, StatusProcessamento.Erro, "falhou");
            bo.IncluirServico(TipoServico.CapturaArquivoPagamento, "teste", chave);

            // Esteira_Proposta accepts two unfinished services with the same key, and both are
            // listed.
            bo.IncluirServico(TipoServico.Esteira_Proposta, "teste", chave);
            bo.IncluirServico(TipoServico.Esteira_Proposta, "teste", chave);
            Assert.Equal(2, bo.ConsultarServicosNaoFinalizados(TipoServico.Esteira_Proposta).Count(s => s.ChaveExterna == chave));
        }

        [Fact]
        public void ServicoPresoEhRecuperadoComNovoId()
        {
            BoServicos bo = new BoServicos(TiposSistema.TPSistemaCARTAO);
            string chave = "P" + BancoTeste.Numero();
            int id = Incluir(bo, TipoServico.RemessaCessao, chave,
                new ServicoParametros { new ServicoParametro { Campo = "CESSAO", Valor = chave } });
            bo.IniciarServico(id, "iniciado");
            // The start time is moved back 2 hours, past the 60-minute limit passed below (120 >
            // 60).
            BancoTeste.Executar("UPDATE SERVICOS SET SEDTHRINI = NOW() - INTERVAL 2 HOUR WHERE SEIDSERV = @p0", id);
            DateTime agenda = DateTime.Today.AddDays(1);

            // The delegate supplies the schedule for the replacement service. The test picks its
            // own entry, because other stuck services may exist.
            ServicoPresoRecuperacao recuperado = Assert.Single(
                bo.RecuperarServicosPresos(new[] { TipoServico.RemessaCessao }, 60, s => agenda), r => r.IDServicoOriginal == id);

            Assert.True(recuperado.ServicoNovoCriado);
            // The stuck original is set to Erro. The new one waits under the same key, with the
            // given schedule, and with a copy of the CESSAO parameter.
            Assert.Equal(StatusProcessamento.Erro, bo.ConsultarServico(id).StatusProcessamento);
            Servico novo = bo.ConsultarServico(recuperado.IDServicoNovo);
            Assert.Equal(StatusProcessamento.Aguardando, novo.StatusProcessamento);
            Assert.Equal(agenda, novo.DataHoraAgendamento);
            Assert.Equal(chave, novo.ChaveExterna);
            Assert.Contains("preso em 5", novo.Mensagem);
            Assert.Equal(chave, Assert.Single(bo.ConsultarParametrosServico(recuperado.IDServicoNovo)).Valor);
            // After recovery the original no longer counts as stuck, and recovering the unknown id
            // -1 returns 0.
            Assert.DoesNotContain(bo.ConsultarServicosPresos(new[] { TipoServico.RemessaCessao }, 60), s => s.IDServico == id);
            Assert.Equal(0, bo.RecuperarServicoPreso(-1, agenda, "nenhum"));
        }
    }

    /// <summary>
    /// Covers file inclusion, line and file status, parameters, pagination, lookup by name and
    /// bucket download.
    /// </summary>
    public class ArquivosTests
    {
        [Fact]
        public void IncluiArquivoComLinhasParametrosEProcessamento()
        {
            BoArquivos bo = new BoArquivos();
            string nome = "arq" + BancoTeste.Numero() + ".txt";
            LinhasArquivo linhas = new LinhasArquivo { new LinhaArquivo { NrLinha = 1, Conteudo = "a" }, new LinhaArquivo { NrLinha = 2, Conteudo = "b" } };
            // Two lines are passed at inclusion and a third is added afterward, so the detail
            // lists three lines in order.
            int id = bo.IncluirArquivo(TipoArquivo.Baixa, nome, 3, "teste", nome, "k2", "k3", "k4", linhas);
            bo.IncluirLinhaArquivo(id, 3, "c");

            Arquivo arquivo = bo.ConsultarArquivo(id);
            Assert.Equal(nome, arquivo.NomeArquivo);
            Assert.Equal(TipoArquivo.Baixa, arquivo.TipoArquivo);
            Assert.Equal("teste", arquivo.UsuarioCaptura);
            Assert.Contains(bo.ConsultarArquivosPendentes(), a => a.IdArquivo == id);
            Assert.Contains(bo.ConsultarArquivosPorTipo(TipoArquivo.Baixa, StatusProcessamento.NaoProcessado), a => a.IdArquivo == id);
            // Filtering by name and by the fourth key narrows the result to exactly this file.
            Assert.Equal(id, Assert.Single(bo.ConsultarArquivosPorTipo(TipoArquivo.Baixa, StatusProcessamento.NaoProcessado, nome, "", null, "k4")).IdArquivo);
            Assert.Contains(bo.GetDataSetToCSV("teste").Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["ARIDARQ"]) == id);

            bo.IniciarProcessamento(id, "lendo");
            Assert.Equal(StatusProcessamento.EmProcessamento, bo.ConsultarArquivo(id).StatusArquivo);
            bo.FinalizarProcessamentoLinha(id, 2, StatusProcessamento.Erro, "linha ruim");
            bo.FinalizarProcessamento(id, StatusProcessamento.Sucesso, "lido");
            arquivo = bo.ConsultarArquivo(id);
            Assert.Equal(StatusProcessamento.Sucesso, arquivo.StatusArquivo);
            Assert.Equal("lido", arquivo.Mensagem);
            Assert.Equal(new[] { "a:NaoProcessado:", "b:Erro:linha ruim", "c:NaoProcessado:" },
                bo.ConsultarDetalheArquivo(id).Select(l => l.Conteudo + ":" + l.StatusProcessamento + ":" + l.Mensagem));

            bo.IncluirParametroArquivo(id, 1, "CONVENIO", "10");
            bo.IncluirParametroArquivo(id, 2, "COMPETENCIA", "2024-01");
            Assert.Equal(new[] { "CONVENIO", "COMPETENCIA" }, bo.ConsultarParametrosArquivos(id).Select(p => p.Chave));
            // Deleting the parameters removes both entries for the file.
            bo.ExcluirParametroArquivos(id);
            Assert.Empty(bo.ConsultarParametrosArquivos(id));
            // Unlike ConsultarServico, an unknown id gives an empty Arquivo with IdArquivo 0, not
            // null.
            Assert.Equal(0, bo.ConsultarArquivo(-1).IdArquivo);
        }

        [Fact]
        public void PaginaEQuantidadeConcordam()
        {
            BoArquivos bo = new BoArquivos();
            // A fresh number is used as the grouping argument, so exactly the three files below
            // match it.
            int promotora = BancoTeste.Numero();
            for (int i = 0; i < 3; i++)
                bo.IncluirArquivo(TipoArquivo.RetornoEmpregador, "pag" + i, promotora, "teste", null, null, null, null, null);

            Assert.Equal(3, bo.ConsultarArquivos_QtdListaPaginada(TipoArquivo.RetornoEmpregador, promotora));
            // With size 2, argument 1 gives pag0 and pag1, and argument 3 gives only pag2. The
            // test thus expects that argument to act as a 1-based starting row.
            Assert.Equal(new[] { "pag0", "pag1" }, bo.ConsultarArquivos_ListaPaginada(TipoArquivo.RetornoEmpregador, promotora, 1, 2).Select(a => a.NomeArquivo));
            Assert.Equal("pag2", Assert.Single(bo.ConsultarArquivos_ListaPaginada(TipoArquivo.RetornoEmpregador, promotora, 3, 2)).NomeArquivo);
        }

        [Fact]
        public void ExisteArquivoPorNome()
        {
            BoArquivos bo = new BoArquivos();
            string nome = "existe" + BancoTeste.Numero();
            bo.IncluirArquivo(TipoArquivo.Aquisicao, nome, 5, "teste", null, null, null, null, null);

            // The lookup matches the exact name; the same name with an extra character is not
            // found.
            Assert.True(bo.ExisteArquivo(TipoArquivo.Aquisicao, nome, 5));
            Assert.False(bo.ExisteArquivo(TipoArquivo.Aquisicao, nome + "x", 5));
        }

        [Fact]
        public void DownloadDoBucketFalhaSemOArquivo()
        {
            BoArquivos bo = new BoArquivos();
            // The bucket name maps to a local folder, and the file is written there so the first
            // download can find it.
            string bucket = ArquivosExternos.Caminho("bucket-teste");
            string nome = "baixar" + BancoTeste.Numero() + ".txt";
            Directory.CreateDirectory(bucket);
            File.WriteAllText(Path.Combine(bucket, nome), "conteudo");
            try
            {
                Assert.True(bo.DownloadArquivoAWS("bucket-teste", nome, "/tmp"));
            }
            finally
            {
                // The file is deleted in finally, so the second call always runs without it.
                File.Delete(Path.Combine(bucket, nome));
            }

            // With the file gone, the download throws a plain Exception whose message names both
            // the file and the bucket.
            Exception erro = Assert.Throws<Exception>(() => bo.DownloadArquivoAWS("bucket-teste", nome, "/tmp"));
            Assert.Equal("Erro no Download do arquivo: Arquivo " + nome + " não encontrado no bucket bucket-teste.", erro.Message);
        }
    }
}
