namespace IXTEREN.Back.DML.Dock
{
    /// <summary>
    /// Contrato mínimo de uma transação usada pela rotina de carteira/comissionamento.
    /// </summary>
    public interface ITransacaoCarteira
    {
        string Tipo { get; set; }
        string Produto { get; set; }
        int IdTipoTransacao { get; set; }
        string Descricao { get; set; }
        /// <summary>
        /// Amount held as double, so sums taken over transactions can carry rounding error.
        /// </summary>
        double Valor { get; set; }
        /// <summary>
        /// Instalment kept as text, not as a number.
        /// </summary>
        string Parcela { get; set; }
        string Plano { get; set; }
        int IdConta { get; set; }
        string Carteira { get; set; }
        /// <summary>
        /// Read-only, unlike the other members, so an implementation derives it rather than having
        /// it assigned.
        /// </summary>
        TiposBack.TipoProposta TipoProposta { get; }
    }
}
