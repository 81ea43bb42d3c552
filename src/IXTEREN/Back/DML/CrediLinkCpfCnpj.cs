/*
 * Maps the RESULTADO XML answer of a CPF/CNPJ lookup. CrediLinkCpfCnpj wraps one REGISTRO, whose
 * personal and partner fields are strings. Its COMERCIAL and SOCIEDADES elements map to the shared
 * Empresas and Sociedades classes. Registro, Comercial and Sociedades are created in their getters
 * whenever null, so a chain such as Registro.Comercial.CNPJ can be read without null checks, even
 * when those elements were absent.
 */
namespace IXTEREN.Back.DML
{
    using System;

    [Serializable()]
    [System.Xml.Serialization.XmlRoot("RESULTADO")]
    public class CrediLinkCpfCnpj : IConsultaExterna
    {
        #region Atributos 

        /// <summary>
        /// Left null until the first read of Registro.
        /// </summary>
        RegistroCrediLinkCpfCnpj _registro;

        #endregion

        #region Propriedades

        [System.Xml.Serialization.XmlElement("REGISTRO")]
        public RegistroCrediLinkCpfCnpj Registro
        {
            get
            {
                // Creates an empty record on read when null, so Registro never returns null, even
                // after being set to null. Without a REGISTRO element, the record has null strings
                // and Contador 0.
                if (_registro == null)
                { _registro = new RegistroCrediLinkCpfCnpj(); }
                return _registro;
            }
            set { _registro = value; }
        }

        #endregion
    }

    /// <summary>
    /// One person or company record. Every field except CONTADOR is a string, so NASC, ATUALIZACAO
    /// and OBITO arrive as unparsed text.
    /// </summary>
    [Serializable()]
    public class RegistroCrediLinkCpfCnpj
    {
        #region Atributos

        RegistroCrediLinkCpfCnpj_Empresas _comercial;
        RegistroCrediLinkCpfCnpj_Sociedades _sociedades;

        #endregion

        #region Propriedades

        /// <summary>
        /// Int32, so non-integer CONTADOR content fails deserialization, and a missing element
        /// leaves 0.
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
        /// The property name differs from its tag. Renaming DataNascimento keeps binding intact,
        /// while changing the NASC attribute breaks it.
        /// </summary>
        [System.Xml.Serialization.XmlElement("NASC")]
        public string DataNascimento { get; set; }

        [System.Xml.Serialization.XmlElement("ATUALIZACAO")]
        public string Atualizacao { get; set; }

        [System.Xml.Serialization.XmlElement("OBITO")]
        public string Obito { get; set; }

        [System.Xml.Serialization.XmlElement("COMERCIAL")]
        public RegistroCrediLinkCpfCnpj_Empresas Comercial
        {
            get 
            {
                // Same on-read creation as Registro: Comercial never returns null, and its CNPJ
                // list starts empty.
                if (_comercial == null)
                    _comercial = new RegistroCrediLinkCpfCnpj_Empresas();
                return _comercial;
            }
            set { _comercial = value; }
        }

        /// <summary>
        /// VEICULO and IPTU are bound as plain text, not as the CrediLinkVeiculo or
        /// CrediLinkCompleto_IPTU types.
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

        /// <summary>
        /// This EMPRESASOCIO group describes one partner company as flat strings, separate from the
        /// SOCIEDADES element below.
        /// </summary>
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
            get
            {
                // Created on read when null, so Sociedades never returns null.
                if (_sociedades == null)
                    _sociedades = new RegistroCrediLinkCpfCnpj_Sociedades();
                return _sociedades;
            }
            set { _sociedades = value; }
        }

        #endregion
    }
}
