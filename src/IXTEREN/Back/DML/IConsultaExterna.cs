namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Resposta de uma consulta externa (CrediLink) guardada no back-office.
    /// </summary>
    public interface IConsultaExterna
    {
    }
}
