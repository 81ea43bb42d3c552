using IXTEREN.Dados;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Holds an installation code and a transactional dispatcher for consumers that share it.
    /// </summary>
    internal class BaseBo
    {
        #region Attributes
        private string codInstalacao;
        private DispatcherTransacionalJD dspTransacional;
        #endregion

        #region Properties

        /// <summary>
        /// Cód. do sistema que está consumido o objeto
        /// </summary>
        public string CodigoInstalacao
        {
            get
            {
                return codInstalacao;
            }
            set
            {
                codInstalacao = value;
            }
        }

        /// <summary>
        /// DSPTransacional do sistema que está consumido o objeto
        /// </summary>
        public DispatcherTransacionalJD DSPTransacional
        {
            get
            {
                return dspTransacional;
            }
            set
            {
                dspTransacional = value;
            }
        }
        #endregion
    }
}
