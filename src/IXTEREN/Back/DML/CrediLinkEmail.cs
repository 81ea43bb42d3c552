/*
 * Maps the RESULTADO XML answer of an e-mail lookup: one REGISTRO with contact and identity
 * fields, plus optional MSG text. Registro is created on first read when null, so it never returns
 * null. Mensagem has no default and stays null when MSG is absent.
 */
namespace IXTEREN.Back.DML
{
    using System;

    [Serializable()]
    [System.Xml.Serialization.XmlRoot("RESULTADO")]
    public class CrediLinkEmail : IConsultaExterna
    {
        #region Atributos

        RegistroCrediLinkEmail _registro;
        string _mensagem;

        #endregion

        #region Propriedades

        [System.Xml.Serialization.XmlElement("REGISTRO")]
        public RegistroCrediLinkEmail Registro
        {
            get 
            {
                if (_registro == null)
                { _registro = new RegistroCrediLinkEmail(); }
                return _registro;
            }
            set { _registro = value; }
        }

        [System.Xml.Serialization.XmlElement("MSG")]
        public string Mensagem
        {
            get { return _mensagem; }
            set { _mensagem = value; }
        } 

        #endregion
    }

    /// <summary>
    /// A reduced record with the same element names, in the same order, as the CPF/CNPJ record up
    /// to NASC. It has no commercial, vehicle, partner or OBITO fields.
    /// </summary>
    [Serializable()]
    public class RegistroCrediLinkEmail
    {
        #region Propriedades

        /// <summary>
        /// Int32: non-integer content fails deserialization, and absence leaves 0.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CONTADOR")]
        public Int32 Contador { get; set; }

        [System.Xml.Serialization.XmlElement("NOME")]
        public string Nome { get; set; }

        [System.Xml.Serialization.XmlElement("TELEFONE")]
        public string Telefone { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERECO")]
        public string Endereco { get; set; }

        [System.Xml.Serialization.XmlElement("NUMERO")]
        public string Numero { get; set; }

        [System.Xml.Serialization.XmlElement("COMPLEMENTO")]
        public string Complemento { get; set; }

        [System.Xml.Serialization.XmlElement("BAIRRO")]
        public string Bairro { get; set; }

        [System.Xml.Serialization.XmlElement("CEP")]
        public string CEP { get; set; }

        [System.Xml.Serialization.XmlElement("CIDADE")]
        public string Cidade { get; set; }

        [System.Xml.Serialization.XmlElement("UF")]
        public string UF { get; set; }

        [System.Xml.Serialization.XmlElement("CPFCNPJ")]
        public string CpfCnpj { get; set; }

        [System.Xml.Serialization.XmlElement("SEXO")]
        public string Sexo { get; set; }

        [System.Xml.Serialization.XmlElement("MAE")]
        public string Mae { get; set; }

        /// <summary>
        /// Named Nasc here but DataNascimento in the CPF/CNPJ record; both bind to NASC.
        /// </summary>
        [System.Xml.Serialization.XmlElement("NASC")]
        public string Nasc { get; set; } 

        #endregion
    }
}
