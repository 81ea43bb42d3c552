/*
 * Maps the SOCIEDADES element to a single company name and CNPJ pair, as two strings. Repeated
 * companies have no list to go into here.
 */
namespace IXTEREN.Back.DML
{
    using System;

    [Serializable()]
    public class RegistroCrediLinkCpfCnpj_Sociedades
    {
        #region Propriedades

        [System.Xml.Serialization.XmlElement("SOCIEDADESNOMEEMPRESA")]
        public string NomeEmpresa { get; set; }

        [System.Xml.Serialization.XmlElement("SOCIEDADESCNPJ")]
        public string CNPJ { get; set; } 

        #endregion
    }
}
