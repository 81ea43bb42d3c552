/*
 * Starts capture of a glosa file for the given service id by handing it to a new DispatcherGlosa.
 * Nothing is returned.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    public class BoGlosa
    {
        public void CapturarArquivoGlosa(int pIdServico)
        {
            DispatcherGlosa dispatcherGlosa = new DispatcherGlosa();
            dispatcherGlosa.CapturarArquivoGlosa(pIdServico);
        }
    }
}
