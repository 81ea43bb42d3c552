/*
 * Holds one address as plain fields, plus its type from TiposBack.TipoEndereco. Latitude and
 * longitude are strings, and only UF adds behavior.
 */
namespace IXTEREN.Back.DML
{
    // System
    using System;

    // PelteRo Framework

    // Sistema

    [Serializable()]
    public class Endereco
    {
        #region Atributos

        private TiposBack.TipoEndereco _tipoEndereco;
        private string _cep;
        private string _logradouro;
        private string _numero;
        private string _complemento;
        private string _bairro;
        private string _cidade;
        /// <summary>
        /// Starts empty rather than null, so the UF getter can call Trim without a null check.
        /// </summary>
        private string _uf = String.Empty;
        private string _latitude;
        private string _longitude;
        #endregion

        #region Propriedades
        
        public TiposBack.TipoEndereco TipoEndereco
        {
            get { return _tipoEndereco; }
            set { _tipoEndereco = value; }
        }

        public string CEP
        {
            get { return _cep; }
            set { _cep = value; }
        }

        public string Logradouro
        {
            get { return _logradouro; }
            set { _logradouro = value; }
        }

        public string Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public string Complemento
        {
            get { return _complemento; }
            set { _complemento = value; }
        }

        public string Bairro
        {
            get { return _bairro; }
            set { _bairro = value; }
        }

        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; }
        }

        public string UF
        {
            // Trimmed on each read: a stored "SP " returns "SP", while the stored value keeps its
            // spaces.
            get { return _uf.Trim(); }
            // Null is stored as an empty string, keeping _uf non-null so Trim in the getter never
            // throws.
            set { _uf = value ?? String.Empty; }
        }

        public string Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public string Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
        
        #endregion
    }
}
