using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe que representa uma coleção de <see cref="ParcelaRefin"/>
    /// </summary>
    [Serializable()]
    public class ParcelasRefin : List<ParcelaRefin>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public ParcelasRefin() { }

        /// <summary>
        /// Construtor que recebe uma lista do tipo <see cref="ParcelaRefin"/>
        /// </summary>
        /// <param name="pList"></param>
        public ParcelasRefin(List<ParcelaRefin> pList) : base(pList) { }
    }
}
