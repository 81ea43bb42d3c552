/*
 * Carries one string setting, CipSequencialArquivos, left null until assigned.
 */
namespace IXTEREN.Back.DML
{
    public class ParametrosBackRemCons
    {
        public string CipSequencialArquivos { get; set; }

        public ParametrosBackRemCons()
        { }
    }
}
