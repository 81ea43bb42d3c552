/*
 * Wraps the list of IPTU records. Because XmlElement sits on a List, each repeated imovel element
 * is one item, with no wrapper element around them.
 */
namespace IXTEREN.Back.DML
{
    // System
    using System;
    using System.Collections.Generic;

    // PelteRo Framework

    // Sistema

    [Serializable]
    public class CrediLinkCompleto_IPTUs
    {
        #region Atributos

        /// <summary>
        /// Starts empty, so IPTU is not null after construction. The setter can still store null.
        /// </summary>
        private List<CrediLinkCompleto_IPTU> _iptu = new List<CrediLinkCompleto_IPTU>();
        #endregion

        #region Propriedades

        [System.Xml.Serialization.XmlElement("imovel")]
        public List<CrediLinkCompleto_IPTU> IPTU
        {
            get { return _iptu; }
            set { _iptu = value; }
        } 

        #endregion
    }
}
