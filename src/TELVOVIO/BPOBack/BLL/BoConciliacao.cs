using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML;
using System.Data;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para Conciliação.
    /// </summary>
    public class BoConciliacao
    {
        /// <summary>
        /// Método que Captura a Consignação em Pagamento (CIP).
        /// <param name="pIdServico">Identificador da captura de arquivo que iremos processar (ARQ Pendente)</param>
        /// </summary>
        public void CapturarArquivoPagamento(int pIdServico)
        {
            // Processes the pending capture identified by pIdServico. No transaction is opened at
            // this layer.
            DispatcherConciliacao Dispatcher = new DispatcherConciliacao();
            Dispatcher.CapturarArquivoPagamento(pIdServico);
        }

        /// <summary>
        /// Método que Cancela a Captura da Consignação em Pagamento (CIP)
        /// <param name="pIdArquivo">Identificador do arquivo capturado</param>
        /// </summary>
        public void CancelarCapturaArquivo(int pIdArquivo)
        {
            // Cancels a capture by file identifier, not by service identifier.
            DispatcherConciliacao Dispatcher = new DispatcherConciliacao();
            Dispatcher.CancelarCapturaArquivo(pIdArquivo);
        }

        /// <summary>
        /// Método que consulta o relatório de pagamentos de um determinado arquivo, retornando um Dataset.
        /// </summary>
        /// <returns>Relatório de Pagamentos.</returns>
        public DataSet ConsultarRelatorioPagamento(int pIdArquivo)
        {
            // The report is returned as an untyped DataSet, so callers depend on its column names.
            DispatcherConciliacao Dispatcher = new DispatcherConciliacao();
            return Dispatcher.ConsultarRelatorioPagamento(pIdArquivo);
        }

        /// <summary>
        /// Método que retorna os detalhes do processamento de um determinado arquivo.
        /// </summary>
        /// <returns>Parcelas de Confirmação.</returns>
        public ParcelasConfirmacao ConsultarDetalhesProcessamento(int pIdArquivo)
        {
            // Returns a typed collection for the same file identifier used by
            // ConsultarRelatorioPagamento.
            DispatcherConciliacao Dispatcher = new DispatcherConciliacao();
            return Dispatcher.ConsultarDetalhesProcessamento(pIdArquivo);
        }

    }
}
