/*
 * Serializable named list of Indexador; the list constructor copies the given elements, and null
 * throws.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    [Serializable]
    public class Indexadores : List<IXTEREN.Back.DML.Indexador>
    {
        public Indexadores()
            : base()
        {
        }

        public Indexadores(List<IXTEREN.Back.DML.Indexador> pList)
            : base(pList)
        {
        }
    }
}
