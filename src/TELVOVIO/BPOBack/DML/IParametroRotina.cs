/*
 * Read-only view of one named, numbered parameter of a routine and its content.
 */
namespace TELVOVIO.BPOBack.DML
{
    public interface IParametroRotina
    {
        string NomeRotina { get; }
        int NumeroSequencial { get; }
        string NomeParametro { get; }
        string DescricaoParametro { get; }
        string Conteudo { get; }
    }
}
