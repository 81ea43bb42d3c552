/*
 * Carries one setting, a directory path held as a string.
 */
namespace IXTEREN.Back.DML
{
    public class ParametrosBackDockFidc
    {
        public string DiretorioArquivo { get; set; }

        public ParametrosBackDockFidc() { }
    }
}
