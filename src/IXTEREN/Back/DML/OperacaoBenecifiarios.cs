/*
 * A serializable list of OperacaoBeneficiario items, created empty or from another list's
 * elements.
 */
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    [System.Serializable]
    public class OperacaoBenecifiarios : List<OperacaoBeneficiario>
    {
        public OperacaoBenecifiarios()
            : base()
        {
        }

        /// <summary>
        /// Copies pList's elements into the new list; a null pList throws ArgumentNullException.
        /// </summary>
        public OperacaoBenecifiarios(List<OperacaoBeneficiario> pList)
            : base(pList)
        {
        }
    }
}
