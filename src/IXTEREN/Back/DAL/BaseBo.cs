/*
 * Carries an installation code and a DispatcherTransacionalJD as plain get/set properties; both
 * stay null until a caller assigns them, and nothing checks them.
 */
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.DAL
{
    internal class BaseBo
    {
        private string codInstalacao;
        private DispatcherTransacionalJD dspTransacional;

        #region Método Get/Set

        public string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        public DispatcherTransacionalJD DSPTransacional
        {
            get { return dspTransacional; }
            set { dspTransacional = value; }
        }
        #endregion
    }
}
