/*
 * A named List of FIDC. The list constructor copies the given items and throws on null.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class FIDCs : List<FIDC>
    {
        #region Construtores

        public FIDCs()
            : base()
        {
        }

        public FIDCs(List<FIDC> pList)
            : base(pList)
        {
        }

        #endregion
    }
}
