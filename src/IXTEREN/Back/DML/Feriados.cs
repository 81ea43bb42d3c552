/*
 * A named List of Feriado. The list constructor copies the given items and throws on null.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class Feriados : List<Feriado>
    {
        #region Construtores

        public Feriados()
            : base()
        {
        }

        public Feriados(List<Feriado> pList)
            : base(pList)
        {
        }

        #endregion
    }
}
