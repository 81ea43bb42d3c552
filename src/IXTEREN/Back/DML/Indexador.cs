/*
 * Holds an indexer's code, name and calculation type, plus three short text settings, all as plain
 * auto-properties with no mapping attributes.
 */
using System;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class Indexador
    {

        public Int32 CodigoIndexador { get; set; }

        public String NomeIndexador { get; set; }

        public String TipoDeCalculo { get; set; }

        public String PREPOS { get; set; }

        public String DUDC { get; set; }

        public String TPSC { get; set; }

    }
}
