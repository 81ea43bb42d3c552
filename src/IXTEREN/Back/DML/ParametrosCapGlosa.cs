/*
 * Carries one string setting, HfGlosa, left null until assigned.
 */
namespace IXTEREN.Back.DML
{
    public class ParametrosCapGlosa
    {
        public string HfGlosa { get; set; }

        public ParametrosCapGlosa()
        { }
    }
}
