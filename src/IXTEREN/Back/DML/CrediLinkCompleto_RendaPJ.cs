/*
 * Carries company income data for XML binding: a numeric sequencial, plus size, tax type and
 * employee total kept as strings.
 */
namespace IXTEREN.Back.DML
{
    // System
    using System;

    // PelteRo Framework

    // Sistema

    [Serializable]
    public class CrediLinkCompleto_RendaPJ
    {
        #region Propriedades

        /// <summary>
        /// Read as an Int32. Non-integer content fails deserialization, and a missing element
        /// leaves it 0.
        /// </summary>
        [System.Xml.Serialization.XmlElement("sequencial")]
        public Int32 Sequencial { get; set; }

        [System.Xml.Serialization.XmlElement("porte")]
        public string Porte { get; set; }

        [System.Xml.Serialization.XmlElement("tipoimposto")]
        public string TipoImposto { get; set; }

        [System.Xml.Serialization.XmlElement("totalfuncionarios")]
        public string TotalFuncionarios { get; set; }

        #endregion
    }
}
