/*
 * A named List of Endereco. The list constructor copies the given items and throws on null.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class Enderecos : List<Endereco>
    {
        #region Construtores

        public Enderecos()
            : base()
        {
        }

        public Enderecos(List<Endereco> pList)
            : base(pList)
        {
        }
        #endregion
    }
}
