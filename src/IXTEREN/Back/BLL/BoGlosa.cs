/*
 * Starts capture of a glosa file for a service id by delegating to DispatcherGlosa.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoGlosa
    {
        public void CapturarArquivoGlosa(int pIdServico)
        {
            DispatcherGlosa lDspGlosa = new DispatcherGlosa();
            lDspGlosa.CapturarArquivoGlosa(pIdServico);
        }
    }
}
