using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Classe que representa uma lista de parcelas
    /// </summary>
    [Serializable()]
    public class Parcelas : List<Parcela>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public Parcelas() { }

        /// <summary>
        /// Construtor que recebe uma lista de parcelas
        /// </summary>
        /// <param name="pList"></param>
        public Parcelas(List<Parcela> pList) : base(pList) { }
    }
}
