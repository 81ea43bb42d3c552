namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Filter option with a type, code and description, used to narrow do-not-disturb queries.
    /// </summary>
    public class FiltrosNaoPerturbe
    {
        /// <summary>
        /// Tipo de Filtro
        /// </summary>
        public string TipoFiltro { get; set; }

        /// <summary>
        /// Codigo do filtro
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Descrição do codigo
        /// </summary>
        public string Descricao { get; set; }
    }
}
