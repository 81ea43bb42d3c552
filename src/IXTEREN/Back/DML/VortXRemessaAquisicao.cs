/*
 * Four lowercase string fields, handshake, tipo, hash and arquivo, with only the Serializable
 * attribute.
 */
using System;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class VortXRemessaAquisicao
    {
        public string handshake { get; set; }
        public string tipo { get; set; }
        public string hash { get; set; }
        public string arquivo { get; set; }

    }
}
