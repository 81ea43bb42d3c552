/*
 * Maps the RESULTADO XML answer of a phone lookup: one REGISTRO plus optional MSG text. Registro
 * and Sociedades are created on read whenever null. Comercial is created together with the record
 * and its getter has no null check, so Comercial alone becomes null if set to null. The record
 * reuses the Empresas and Sociedades classes of the CPF/CNPJ answer, so changing those shapes
 * affects both lookups.
 */
namespace IXTEREN.Back.DML
{
    using System;

    [Serializable()]
    [System.Xml.Serialization.XmlRoot("RESULTADO")]
    public class CrediLinkTelefone : IConsultaExterna
    {
        #region Atributos

        /// <summary>
        /// Left null until the first read of Registro.
        /// </summary>
        RegistroCrediLinkTelefone _registro;
        /// <summary>
        /// Has no default, so Mensagem is null when MSG is absent.
        /// </summary>
        string _mensagem;

        #endregion

        #region Propriedades

        [System.Xml.Serialization.XmlElement("REGISTRO")]
        public RegistroCrediLinkTelefone Registro
        {
            get
            {
                // Creates an empty record on read when null, so Registro never returns null.
                if (_registro == null)
                { _registro = new RegistroCrediLinkTelefone(); }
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
    /// Record returned by the phone lookup. It has the same fields as the CPF/CNPJ record plus
    /// "whatsapp", without "ATUALIZACAO".
    /// </summary>
    [Serializable()]
    public class RegistroCrediLinkTelefone
    {
        #region Atributos

        /// <summary>
        /// Created eagerly, unlike in RegistroCrediLinkCpfCnpj, where creation waits for the first
        /// read.
        /// </summary>
        private RegistroCrediLinkCpfCnpj_Empresas _comercial = new RegistroCrediLinkCpfCnpj_Empresas();
        /// <summary>
        /// Left null until the first read of Sociedades.
        /// </summary>
        RegistroCrediLinkCpfCnpj_Sociedades _sociedades; 

        #endregion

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
        /// Named Nasc here; the CPF/CNPJ record calls the same NASC element DataNascimento.
        /// </summary>
        [System.Xml.Serialization.XmlElement("NASC")]
        public string Nasc { get; set; }

        [System.Xml.Serialization.XmlElement("OBITO")]
        public string Obito { get; set; }

        [System.Xml.Serialization.XmlElement("COMERCIAL")]
        public RegistroCrediLinkCpfCnpj_Empresas Comercial
        {
            // No null check, so after Comercial is set to null this returns null, unlike Registro
            // and Sociedades.
            get  { return _comercial; }
            set { _comercial = value; }
        }

        /// <summary>
        /// VEICULO and IPTU are plain text here too, not the vehicle or IPTU record classes.
        /// </summary>
        [System.Xml.Serialization.XmlElement("VEICULO")]
        public string Veiculo { get; set; }

        [System.Xml.Serialization.XmlElement("IPTU")]
        public string IPTU { get; set; }

        [System.Xml.Serialization.XmlElement("OPERADORA")]
        public string Operadora { get; set; }

        [System.Xml.Serialization.XmlElement("DTINSTALACAO")]
        public string DtInstalacao { get; set; }

        [System.Xml.Serialization.XmlElement("PROCON")]
        public string Procon { get; set; }

        [System.Xml.Serialization.XmlElement("EMAILS")]
        public string Emails { get; set; }

        [System.Xml.Serialization.XmlElement("EMPRESASOCIO")]
        public string EmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("CNPJEMPRESASOCIO")]
        public string CnpjEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("TELEMPRESASOCIO")]
        public string TelefoneEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("ENDEREMPRESASOCIO")]
        public string EnderecoEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERNUMEMPRESASOCIO")]
        public string EnderecoNumeroEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERCOMEMPRESASOCIO")]
        public string ComplementoEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERBAIRROEMPRESASOCIO")]
        public string BairroEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERCIDADEEMPRESASOCIO")]
        public string CidadeEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERUFEMPRESASOCIO")]
        public string UFEmpresaSocio { get; set; }

        [System.Xml.Serialization.XmlElement("SOCIEDADES")]
        public RegistroCrediLinkCpfCnpj_Sociedades Sociedades
        {
            // Created on read whenever it is null, so Sociedades is never null, even after being
            // set to null.
            get 
            {
                if (_sociedades == null)
                {
                    _sociedades = new RegistroCrediLinkCpfCnpj_Sociedades();
                }
                return _sociedades;
            }
            set { _sociedades = value; }
        }

        /// <summary>
        /// The only lowercase element name in this record. XML names are case-sensitive, so a
        /// WHATSAPP tag would not bind and WhatsApp would stay null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("whatsapp")]
        public string WhatsApp { get; set; } 

        #endregion
    }
}
