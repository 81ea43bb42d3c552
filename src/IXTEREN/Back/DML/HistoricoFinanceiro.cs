namespace IXTEREN.Back.DML
{
    using System;

    /// <summary>
    /// Classe que simboliza um Histórico Financeiro. Efetua o isolamento e o encapsulamento 
    /// da tabela TBPOB_HISTORICOFINANCEIRO do banco de dados PelteRoBPO.
    /// 
    /// dbo.TBPOB_HISTORICOFINANCEIRO
    ///
    /// </summary>
    [Serializable()]
    public class HistoricoFinanceiro
    {
        #region Propriedades

        public Int32 Codigo { get; set; }

        public String Descricao { get; set; }

        /// <summary>
        /// Display text in the form "code - description".
        /// </summary>
        public String CodigoEDescricao { get { return Codigo + " - " + Descricao; } }


        /// <summary>
        /// Stored as a plain flag. What true means is not defined here.
        /// </summary>
        public Boolean Status { get; set; }

        public TiposBack.TipoHistoricoFinanceiro TipoEntradaSaida { get; set; }

        public TiposBack.TipoHistoricoLiberacao TipoHistoricoLiberacao { get; set; }

        public Int32 CodigoHFLancamento { get; set; }

        #endregion
    }
}
