/*
 * Collects the company CNPJs under COMERCIAL. Each repeated EMPRESA element becomes one string in
 * CNPJ, with no wrapper element, and the list starts empty, so absent EMPRESA elements give an
 * empty list.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class RegistroCrediLinkCpfCnpj_Empresas
    {
        #region Atributos

        private List<string> _cnpj = new List<string>();

        #endregion

        #region Propriedades

        [System.Xml.Serialization.XmlElement("EMPRESA")]
        public List<string> CNPJ
        {
            get { return _cnpj; }
            set { _cnpj = value; }
        } 

        #endregion
    }
}
