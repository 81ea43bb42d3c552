/*
 * Holds the system name used as the default data-access environment.
 */
namespace TELVOVIO.BPOBack.DAL
{
    internal class Ambiente
    {
        public const string SISTEMA_BPO = "BPOBACKEND";
    }
}
