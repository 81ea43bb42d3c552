using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe de entidade que representa uma coleção de <see cref="ParametrosHistFinQI"/>
    /// </summary>
    [Serializable()]
    public class ParametrosHistFinQILista : List<ParametrosHistFinQI>
    {
        #region [ Construtores ]

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public ParametrosHistFinQILista() { }

        /// <summary>
        /// Construtor que recebe uma lista de <see cref="ParametrosHistFinQI"/>
        /// </summary>
        /// <param name="pList">Lista de objetos <see cref="ParametrosHistFinQI"/> para ser adicionados na coleção</param>
        public ParametrosHistFinQILista(List<ParametrosHistFinQI> pList) : base(pList) { }

        #endregion [ Construtores ]
    }
}
