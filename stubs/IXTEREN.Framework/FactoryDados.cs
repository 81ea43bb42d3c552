// Stand-in for the maker's framework IXTEREN.Dados (FactoryDados), written from its callers in IXTEREN.Back.
using System;
using System.IO;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Cria o IDALDados de um sistema. A string de conexão vem do arquivo de configuração &lt;sistema&gt;.udl
    /// (texto com a string de conexão) na pasta da aplicação.
    /// </summary>
    public static class FactoryDados
    {
        public static IDALDados CreateDALDados(string pNomeSistema)
        {
            string arquivo = Path.Combine(AppContext.BaseDirectory, pNomeSistema + ".udl");
            return new DALDadosMariaDB(File.ReadAllText(arquivo).Trim());
        }

        public static IDALDados CreateDALDados(string pUDL, string pCodInstalacao)
        {
            return CreateDALDados(pUDL);
        }

        public static IDALDados CreateDALDados(string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, IXTEREN.Padrao.DML.tpBaseConexao pTpBase)
        {
            return CreateDALDados(pNomeSistema);
        }
    }
}
