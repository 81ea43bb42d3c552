/*
 * Covers the registry business objects for banks, special agencies, postal codes, FIDC funds and
 * CIP agreements. Each test tags its rows with a number from BancoTeste.Numero and finds them
 * again by that tag, because several inserts hand back no key. Rows that these business objects do
 * not write are inserted directly through BancoTeste.Executar, with @p0, @p1 and so on filled from
 * the arguments in order.
 */
using System.Linq;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using Xunit;

namespace IXTEREN.Back.Tests
{
    public class BancoTests
    {
        [Fact]
        public void MantemBanco()
        {
            BoBanco bo = new BoBanco();
            string nome = "Banco " + BancoTeste.Numero();
            Banco banco = new Banco { NomeBanco = nome, NumeroBanco = "999", NumeroAgencia = "1234", NumeroConta = "56789", DVConta = "0", CNPJ = "12345678000199" };

            // IncluirBanco hands back the generated code, which the object must carry for the
            // later update and lookups.
            banco.CodigoBanco = bo.IncluirBanco(banco);
            Assert.True(banco.CodigoBanco > 0);
            Assert.Equal(nome, bo.ConsultarBanco(banco.CodigoBanco).NomeBanco);

            banco.NomeBanco = nome + " alterado";
            banco.DVConta = "7";
            bo.AtualizarBanco(banco);
            // Assert.Single over the full list both finds the updated bank and proves its code
            // appears once.
            Banco lido = Assert.Single(bo.ObterListaBancos(), b => b.CodigoBanco == banco.CodigoBanco);
            Assert.Equal(nome + " alterado", lido.NomeBanco);
            Assert.Equal("7", lido.DVConta);
            // CNPJ was not touched before AtualizarBanco, so it must survive the update exactly as
            // inserted.
            Assert.Equal("12345678000199", lido.CNPJ);

            // An unknown code gives null, not an empty Banco.
            Assert.Null(bo.ConsultarBanco(-1));
        }

        [Fact]
        public void AgenciaEspecialSoQuandoCadastrada()
        {
            string agencia = BancoTeste.Numero().ToString();
            BancoTeste.Executar("INSERT INTO AGENCIA_ESPECIAL (AENRBANCO, AENRAG) VALUES (@p0, @p1)", "998", agencia);

            BoBanco bo = new BoBanco();
            // Both the bank number and the agency must match; changing either one gives false.
            Assert.True(bo.ConsultarAgenciaEspecial("998", agencia));
            Assert.False(bo.ConsultarAgenciaEspecial("997", agencia));
            Assert.False(bo.ConsultarAgenciaEspecial("998", agencia + "1"));
        }
    }

    public class CepTests
    {
        [Fact]
        public void ConsultaCepECepAusenteDaNulo()
        {
            // The modulo keeps at most eight digits and the format pads on the left, so a number
            // of 1234 becomes "00001234".
            string cep = (BancoTeste.Numero() % 100000000).ToString("00000000");
            // Clearing the code first lets the insert run even if an earlier run left the same
            // CEP.
            BancoTeste.Executar("DELETE FROM CEP WHERE CENRCEP = @p0", cep);
            BancoTeste.Executar("INSERT INTO CEP (CENRCEP, CELOGRADOURO, CECIDADE, CEBAIRRO, CEUF, CETIPOLOG, CEPREPOSICAO, CECODIBGEMUNICIPIO) " +
                                "VALUES (@p0, 'da Sé', 'São Paulo', 'Sé', 'SP', 'Praça', 'da', '3550308')", cep);

            BoCep bo = new BoCep();
            CEP lido = bo.ConsultarCEP(cep);
            Assert.Equal(cep, lido.NumeroCEP);
            Assert.Equal("da Sé", lido.Logradouro);
            Assert.Equal("São Paulo", lido.Cidade);
            Assert.Equal("SP", lido.UF);
            Assert.Equal("Praça", lido.TipoLogradouro);
            Assert.Equal("3550308", lido.CodigoIBGEMunicipio);

            BancoTeste.Executar("DELETE FROM CEP WHERE CENRCEP = @p0", cep);
            // With the row deleted the lookup gives null.
            Assert.Null(bo.ConsultarCEP(cep));
        }
    }

    public class FIDCTests
    {
        [Fact]
        public void MantemFIDC()
        {
            BoFIDC bo = new BoFIDC();
            string nome = "FIDC " + BancoTeste.Numero();
            // The third, seventh and ninth arguments land in Banco, Cidade and Cep, as the reads
            // after AlterarFIDC show.
            bo.IncluirFIDC(nome, "11222333000144", "001", "0001", "12345", "Rua A, 1", "Curitiba", "PR", "80000000");

            // IncluirFIDC returns nothing, so the new fund's code comes from finding it by name in
            // the full list.
            FIDC fidc = Assert.Single(bo.ConsultarListaFIDC(), f => f.Nome == nome);
            Assert.Equal("Curitiba", fidc.Cidade);

            bo.AlterarFIDC(fidc.Codigo, nome, "11222333000144", "237", "0002", "999", "Rua B, 2", "Londrina", "PR", "86000000");
            FIDC lido = bo.ConsultarFIDC(fidc.Codigo);
            Assert.Equal("237", lido.Banco);
            Assert.Equal("Londrina", lido.Cidade);
            Assert.Equal("86000000", lido.Cep);
        }

        [Fact]
        public void PaginaEQuantidadeConcordam()
        {
            BoFIDC bo = new BoFIDC();
            string marca = "Pag" + BancoTeste.Numero();
            for (int i = 0; i < 3; i++)
                bo.IncluirFIDC(marca + " " + i, "", "", "", "", "", "", "SP", "");

            Assert.Equal(3, bo.ConsultarListaFIDCQtdPaginada(marca));
            Assert.Equal(2, bo.ConsultarListaFIDCPaginada(marca, 1, 2).Count);
            // Start 3 with page size 2 leaves only the third marked fund.
            Assert.Equal(marca + " 2", Assert.Single(bo.ConsultarListaFIDCPaginada(marca, 3, 2)).Nome);
            // A start and page size of 0 switch paging off and return all three rows.
            Assert.Equal(3, bo.ConsultarListaFIDCPaginada(marca, 0, 0).Count);
        }
    }

    public class CipTests
    {
        [Fact]
        public void MantemConvenioEPadraoIF()
        {
            BoCip bo = new BoCip();
            string marca = BancoTeste.Numero().ToString();

            bo.IncluirConvenioCipIf(new CipPadraoIF { Ispbemissor = "11111111", Ispbdest = "22222222", NumCtrlEmis = marca, Domsist = "SPB01" });
            // The arguments 1 and 0 return the whole list; the emitter control number, distinct
            // per test, picks out the new row and with it the id.
            CipPadraoIF cipIf = Assert.Single(bo.ConsutarCipPadraoIf(1, 0), c => c.NumCtrlEmis == marca);
            cipIf.Domsist = "SPB02";
            bo.AlterarConvenioCipIf(cipIf);
            Assert.Equal("SPB02", bo.CarregarCipPadraoIf(cipIf.IdTabCipIf).Domsist);

            bo.IncluirConvenioCIP(new CipConvenio { NomeConvenio = "Convênio " + marca, IdentcEsp = "1", IdentPartAdm = "12345678", NumConsigEnte = "10", NumConsigEnteDig = "1", CodOrgao = "20", CNPJBaseEnte = "87654321" });
            CipConvenios todos = bo.ConsultarCip_ListaPaginada(1, 0);
            // The 0-based index in the full list plus one is the 1-based start row, so a page of
            // size 1 from there must hold exactly this agreement.
            int posicao = todos.FindIndex(c => c.NomeConvenio == "Convênio " + marca);
            CipConvenio convenio = todos[posicao];
            Assert.Equal(convenio.IdTabCip, Assert.Single(bo.ConsultarCip_ListaPaginada(posicao + 1, 1)).IdTabCip);

            convenio.CodOrgao = "21";
            bo.AlterarConvenioCIP(convenio);
            Assert.Equal("21", bo.ConsultarConvenioCIP(convenio.IdTabCip).CodOrgao);

            bo.ExcluirConvenioCIP(convenio.IdTabCip);
            // After deletion the lookup by id gives null.
            Assert.Null(bo.ConsultarConvenioCIP(convenio.IdTabCip));
        }

        [Fact]
        public void ConvenioDoEmpregadorTrazPadraoIF()
        {
            BoCip bo = new BoCip();
            int empregador = BancoTeste.Numero();
            string marca = empregador.ToString();
            bo.IncluirConvenioCipIf(new CipPadraoIF { Ispbemissor = "33333333", Ispbdest = "44444444", NumCtrlEmis = marca, Domsist = "SPB01" });
            bo.IncluirConvenioCIP(new CipConvenio { NomeConvenio = "Empregador " + marca, IdentcEsp = "2", IdentPartAdm = "1", NumConsigEnte = "3", NumConsigEnteDig = "4", CodOrgao = "5", CNPJBaseEnte = "6" });
            // Before an employer code is set on the agreement, no agreement is found for that
            // employer.
            Assert.Null(bo.ConsultarCipEmpregador(empregador));

            // Links the agreement to the employer and, through a subquery on the emitter control
            // number, to the IF standard row inserted above.
            BancoTeste.Executar("UPDATE CIP_CONVENIO SET CCCODEMPR = @p0, CCIDIFCIP = (SELECT CPIDIFCIP FROM CIP_PADRAO_IF WHERE CPNUMCTRLEMIS = @p1) " +
                                "WHERE CCNMCONVCIP = @p2", empregador, marca, "Empregador " + marca);
            CipConvenio convenio = bo.ConsultarCipEmpregador(empregador);
            Assert.Equal("5", convenio.CodOrgao);
            // ConsultarCipEmpregador fills cipPadrao from the linked IF standard row, not only
            // from the agreement's own columns.
            Assert.Equal("33333333", convenio.cipPadrao.Ispbemissor);
            Assert.Equal(marca, convenio.cipPadrao.NumCtrlEmis);
        }
    }
}
