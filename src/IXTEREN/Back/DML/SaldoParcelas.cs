using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Serializable list; its SaldoParcela items are serializable too.
    /// </summary>
    [Serializable()]
    public class SaldoParcelas : List<SaldoParcela>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public SaldoParcelas() { }

        /// <summary>
        /// Construtor que recebe uma lista de SaldoParcela
        /// </summary>
        /// <param name="pList"></param>
        public SaldoParcelas(List<SaldoParcela> pList) : base(pList) { }
    }
}
