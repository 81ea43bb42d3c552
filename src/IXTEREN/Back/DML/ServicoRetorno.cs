namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Same shape as ServicoParametro, but it holds output rather than input.
    /// </summary>
    public class ServicoRetorno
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
