namespace IXTEREN.Back.DML
{
    /// <summary>
    /// One name and value pair per service, ordered by Sequencial; values are strings, so callers
    /// parse them.
    /// </summary>
    public class ServicoParametro
    {
        /// <summary>
        /// ID do serviço
        /// </summary>
        public int IDServico { get; set; }

        /// <summary>
        /// Sequencial do parametro
        /// </summary>
        public int Sequencial { get; set; }

        /// <summary>
        /// Campo
        /// </summary>
        public string Campo { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public string Valor { get; set; }
    }
}
