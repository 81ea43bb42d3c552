namespace IXTEREN.Back.DML
{
    using System;

    /// <summary>
    /// Classe que simboliza um FIDC. Efetua o isolamento e o encapsulamento 
    /// da tabela TBPOB_FIDC do banco de dados PelteRoBPO.
    /// 
    /// dbo.TBPOB_FIDC
    ///
    /// </summary>
    [Serializable()]
    public class FIDC
    {
        #region Propriedades
        public Int32 Codigo { get; set; }

        public String Nome { get; set; }

        /// <summary>
        /// Display text such as "12 - Name". A null Nome leaves "12 - ".
        /// </summary>
        public String CodigoEDescricao { get { return Codigo + " - " + Nome; } }

        public String CNPJ { get; set; }

        public String Banco { get; set; }

        public String Agencia { get; set; }

        public String Conta { get; set; }

        public String Endereco { get; set; }

        public String Cidade { get; set; }

        /// <summary>
        /// Trimmed on read. Null is stored as an empty string.
        /// </summary>
        public String Uf
        {
            get { return _uf.Trim(); }
            set { _uf = value ?? String.Empty; }
        }

        public String Cep { get; set; }

        #region Campos

        private String _uf = String.Empty;

        #endregion Campos

        #endregion
    }
}
