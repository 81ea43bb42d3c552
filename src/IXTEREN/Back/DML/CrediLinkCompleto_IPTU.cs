/*
 * Holds one property record bound to XML by XmlSerializer, with each property tied to a lowercase
 * element name. CrediLinkCompleto_IPTUs collects these records under repeated imovel elements. XML
 * names are case-sensitive, so uppercase tags would not bind here.
 */
namespace IXTEREN.Back.DML
{
    // System
    using System;


    // PelteRo Framework

    // Sistema

    [Serializable]
    public class CrediLinkCompleto_IPTU
    {
        #region Propriedades

        /// <summary>
        /// Contador is the only numeric property, read as an Int32. Non-integer text in contador
        /// makes deserialization fail, and a missing element leaves the value 0.
        /// </summary>
        [System.Xml.Serialization.XmlElement("contador")]
        public Int32 Contador { get; set; }

        [System.Xml.Serialization.XmlElement("cpf")]
        public string CPF { get; set; }

        [System.Xml.Serialization.XmlElement("nome")]
        public string Nome { get; set; }

        [System.Xml.Serialization.XmlElement("endereco")]
        public string Endereco { get; set; }

        [System.Xml.Serialization.XmlElement("cep")]
        public string CEP { get; set; }

        [System.Xml.Serialization.XmlElement("setor")]
        public string Setor { get; set; }

        [System.Xml.Serialization.XmlElement("quadra")]
        public string Quadra { get; set; }

        [System.Xml.Serialization.XmlElement("lote")]
        public string Lote { get; set; }

        [System.Xml.Serialization.XmlElement("codigo_log")]
        public string Codigo_Log { get; set; }

        /// <summary>
        /// Areas, construction year, calculation base and due day are kept as strings, so no number
        /// or date parsing happens here. Any conversion and its format rules fall to the code that
        /// reads them.
        /// </summary>
        [System.Xml.Serialization.XmlElement("area_terreno")]
        public string Area_Terreno { get; set; }

        [System.Xml.Serialization.XmlElement("area_construida")]
        public string Area_Construida { get; set; }

        [System.Xml.Serialization.XmlElement("ano_construcao")]
        public string Ano_Construcao { get; set; }

        [System.Xml.Serialization.XmlElement("base_calculo")]
        public string Base_Calculo { get; set; }

        [System.Xml.Serialization.XmlElement("dia_vencimento")]
        public string Dia_Vencimento { get; set; }

        [System.Xml.Serialization.XmlElement("testada")]
        public string Testada { get; set; }

        [System.Xml.Serialization.XmlElement("fracao_ideal")]
        public string Fracao_Ideal { get; set; }

        [System.Xml.Serialization.XmlElement("inscricao")]
        public string Inscricao { get; set; } 

        #endregion
    }
}
