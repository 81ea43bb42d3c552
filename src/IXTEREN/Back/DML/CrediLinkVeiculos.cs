/*
 * Maps the RESULTADO answer of a vehicle lookup, where each repeated REGISTRO element becomes one
 * CrediLinkVeiculo in Veiculos, plus optional MSG text. The list starts empty, so a result with no
 * REGISTRO gives zero vehicles rather than null.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    [System.Xml.Serialization.XmlRoot("RESULTADO")]
    public class CrediLinkVeiculos : IConsultaExterna
    {
        #region Atributos
        
        List<CrediLinkVeiculo> _veiculos = new List<CrediLinkVeiculo>();

        string _mensagem;
        
        #endregion

        #region Propriedades

        /// <summary>
        /// Unlike the other RESULTADO classes, REGISTRO here is a list. With XmlElement on a List,
        /// the items are the REGISTRO elements directly under RESULTADO, with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("REGISTRO")]
        public List<CrediLinkVeiculo> Veiculos
        {
            get { return _veiculos; }
            set { _veiculos = value; }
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
    /// One vehicle. Only CONTADOR is numeric; ANOMODELO, DATAINCLUSAO and DATALICENCA stay unparsed
    /// text, and there is no CEP element.
    /// </summary>
    [Serializable()]
    public class CrediLinkVeiculo
    {
        #region Propriedades

        [System.Xml.Serialization.XmlElement("CONTADOR")]
        public Int32 Contador { get; set; }

        [System.Xml.Serialization.XmlElement("NOME")]
        public string Nome { get; set; }

        [System.Xml.Serialization.XmlElement("CPFCNPJ")]
        public string CpfCnpj { get; set; }

        [System.Xml.Serialization.XmlElement("PLACA")]
        public string Placa { get; set; }

        [System.Xml.Serialization.XmlElement("CHASSI")]
        public string Chassi { get; set; }

        [System.Xml.Serialization.XmlElement("RENAVAM")]
        public string Renavam { get; set; }

        [System.Xml.Serialization.XmlElement("COMBUSTIVEL")]
        public string Combustivel { get; set; }

        [System.Xml.Serialization.XmlElement("ANOMODELO")]
        public string AnoModelo { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERECO")]
        public string Endereco { get; set; }

        [System.Xml.Serialization.XmlElement("NUMERO")]
        public string Numero { get; set; }

        [System.Xml.Serialization.XmlElement("COMPLEMENTO")]
        public string Complemento { get; set; }

        [System.Xml.Serialization.XmlElement("BAIRRO")]
        public string Bairro { get; set; }

        [System.Xml.Serialization.XmlElement("CIDADE")]
        public string Cidade { get; set; }

        [System.Xml.Serialization.XmlElement("UF")]
        public string UF { get; set; }

        [System.Xml.Serialization.XmlElement("MARCAMODELO")]
        public string MarcaModelo { get; set; }

        [System.Xml.Serialization.XmlElement("DATAINCLUSAO")]
        public string DataInclusao { get; set; }

        [System.Xml.Serialization.XmlElement("DATALICENCA")]
        public string DataLicenca { get; set; } 

        #endregion
    }
}
