/*
 * Runs the glosa capture procedure for one service id and throws when its result is 1.
 */
using System;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherGlosa : DispatcherBaseJD
    {
        private const string PROC_CAPTURA_GLOSA = "JD_SP_CAPTURA_GLOSA";

        public void CapturarArquivoGlosa(int pIdServico)
        {
            object[] vParam = new object[] { pIdServico };
            int iResultado = AcessoTabelasJD.ExecutarRequisicao(PROC_CAPTURA_GLOSA, ref vParam);

            // Only a result of exactly 1 throws; 0, a negative value or any value above 1 returns
            // normally.
            if (iResultado > 0 && iResultado == 1)
            {
                throw new Exception("Arquivo já baixado!");
            }

        }
    }
}
