// Stand-in for the maker's framework IXTEREN.Dados (IDadosParaLogin) and IXTEREN.Padrao.DML (tpBaseConexao), written from its callers in IXTEREN.Back.
namespace IXTEREN.Dados
{
    /// <summary>
    /// Dá a string de conexão como foi lida (chaves Data Source, Initial Catalog, User ID, Password).
    /// </summary>
    public interface IDadosParaLogin
    {
        string StringConexao();
    }
}

namespace IXTEREN.Padrao.DML
{
    /// <summary>
    /// Tipo de base da conexão; só aparece num construtor que ninguém chama.
    /// </summary>
    public enum tpBaseConexao
    {
        Padrao
    }
}
