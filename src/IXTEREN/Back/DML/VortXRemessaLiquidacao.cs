/*
 * Holds the same four string fields as VortXRemessaAquisicao, declared as a separate type.
 */
using System;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class VortXRemessaLiquidacao
    {
        public string handshake { get; set; }
        public string tipo { get; set; }
        public string hash { get; set; }
        public string arquivo { get; set; }

    }
}
