/*
 * A named List of CreditoDevolver. The second constructor copies the given list's items into a new
 * list and throws ArgumentNullException on null.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class CreditosDevolverLista : List<CreditoDevolver>
    {
        #region Construtores

        public CreditosDevolverLista()
            : base()
        {
        }

        public CreditosDevolverLista(List<CreditoDevolver> pList)
            : base(pList)
        {
        }

        #endregion
    }
}
