/*
 * Passes payment-file operations straight to a DispatcherConciliacao, creating a new dispatcher on
 * every call and keeping no state between calls.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoConciliacao
    {
        /// <summary>
        /// Capture is keyed by a service id, while the cancel, report and detail calls below all
        /// take a file id instead.
        /// </summary>
        public void CapturarArquivoPagamento(int pIdServico)
        {
            DispatcherConciliacao lDspConciliacao = new DispatcherConciliacao();
            lDspConciliacao.CapturarArquivoPagamento(pIdServico);

        }

        public void CancelarCapturaArquivo(int pIdArquivo)
        {
            DispatcherConciliacao lDspConciliacao = new DispatcherConciliacao();
            lDspConciliacao.CancelarCapturaArquivo(pIdArquivo);
        }

        /// <summary>
        /// Returns the report as an untyped DataSet, unlike ConsultarDetalhesProcessamento, which
        /// returns the typed ParcelasConfirmacao collection for the same file id.
        /// </summary>
        public DataSet ConsultarRelatorioPagamento(int pIdArquivo)
        {
            DispatcherConciliacao lDspConciliacao = new DispatcherConciliacao();
            return lDspConciliacao.ConsultarRelatorioPagamento(pIdArquivo);

        }

        public ParcelasConfirmacao ConsultarDetalhesProcessamento(int pIdArquivo)
        {
            DispatcherConciliacao lDspConciliacao = new DispatcherConciliacao();
            return lDspConciliacao.ConsultarDetalhesProcessamento(pIdArquivo);
        }



    }
}
