/*
 * Triggers capture of a glosa file for a service id through a stored procedure.
 */
using System;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherGlosa : DispatcherBaseJD
    {
        const string PROC_CAPTURA_GLOSA = "JD_SP_CAPTURA_GLOSA_V2";
 
        public void CapturarArquivoGlosa(int pIdServico)
        {
            var parameters = new object[] { pIdServico };

            int resultado = AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CAPTURA_GLOSA, ref parameters);

            // Only a result of 1 throws, saying the file was already downloaded; any other value
            // returns silently.
            if (resultado > 0)
            {
                if (resultado == 1)
                    throw new Exception("Arquivo já baixado!");
            }
        }
    }
}
