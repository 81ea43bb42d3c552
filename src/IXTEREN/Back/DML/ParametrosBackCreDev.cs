/*
 * Carries a single string setting, HfDevolucao, left null until assigned.
 */
namespace IXTEREN.Back.DML
{
    public class ParametrosBackCreDev
    {
        public string HfDevolucao { get; set; }

        public ParametrosBackCreDev()
        { }
    }
}
