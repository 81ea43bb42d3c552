/*
 * Describes a wallet transaction: mostly settable text and amount fields, account and wallet
 * identifiers, and a proposal type that can only be read.
 */
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.DML.Dock
{
    public interface ITransacaoCarteira
    {
        string Tipo { get; set; }
        string Produto { get; set; }
        int IdTipoTransacao { get; set; }
        string Descricao { get; set; }
        double Valor { get; set; }
        string Parcela { get; set; }
        string Plano { get; set; }
        int IdConta { get; set; }
        string Carteira { get; set; }
        /// <summary>
        /// The only member without a setter, so each implementer has to supply this value itself.
        /// </summary>
        TipoProposta TipoProposta { get; }
    }
}
