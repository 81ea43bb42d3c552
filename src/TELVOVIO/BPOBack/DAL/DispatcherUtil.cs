/*
 * Subclass of DispatcherBaseJD that declares no members of its own.
 */
using IXTEREN.Clientes.Repositories.Util;
using IXTEREN.Util.Configuracao;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    class DispatcherUtil : DispatcherBaseJD
    {

    }
}
