/*
 * Report queries: each method creates a new DispatcherRelatorios and returns its DataSet
 * unchanged, so column layout, date handling and empty results are all decided in the data layer.
 * The methods differ only in their filters: modality, promotora, employer list, FIDC, cession
 * number, date windows or a single reference date.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Has no fields; reports can be requested from any instance in any order.
    /// </summary>
    public class BoRelatorios
    {
        /// <summary>
        /// Operations made in a period, filtered by modality, promotora, employer list and proposal
        /// type.
        /// </summary>
        public DataSet ObterOperacoesRealizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterOperacoesRealizadas(pCodigoModalidade, pCodigoPromotora, pListaEmpregador, pDataIni, pDataFim, pTipoProposta);
        }

        /// <summary>
        /// Same filters as ObterOperacoesRealizadas; only the dispatcher query differs.
        /// </summary>
        public DataSet ObterOperacoesFinalizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterOperacoesFinalizadas(pCodigoModalidade, pCodigoPromotora, pListaEmpregador, pDataIni, pDataFim, pTipoProposta);
        }

        /// <summary>
        /// Takes the user login in place of promotora and proposal type.
        /// </summary>
        public DataSet ObterRelatorioDeVencimentos(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDeVencimentos(pLoginUsuario, pCodigoModalidade, pListaEmpregador, pDataIni, pDataFim);
        }
        
        /// <summary>
        /// Adds a financial-history code to the filters of the due-date report.
        /// </summary>
        public DataSet ObterRelatorioDeMovimentacaoFinanceira(string pLoginUsuario, int pCodigoModalidade, int pHistoricoFinanceiro, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDeMovimentacaoFinanceira(pLoginUsuario, pCodigoModalidade, pHistoricoFinanceiro, pListaEmpregador, pDataIni, pDataFim);
        }

        /// <summary>
        /// Uses two independent date windows, one on the base date and one on the cession date,
        /// plus FIDC code and cession number, all passed unchanged.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidos(int pCodigoModalidade, int pCodigoFIDC, 
                                                        string pNumeroCessao,
                                                        List<int> pListaEmpregador, 
                                                        DateTime pDataBaseIni, DateTime pDataBaseFim,
                                                        DateTime pDataCessaoIni, DateTime pDataCessaoFim
                                                       )
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDeContratosCedidos(pCodigoModalidade, pCodigoFIDC, pNumeroCessao, pListaEmpregador, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim);
        }

        /// <summary>
        /// Same filters as the ceded-contracts report, but the dispatcher returns the
        /// installment-level report.
        /// </summary>
        public DataSet ObterRelatorioDeParcelasCedidas(int pCodigoModalidade, int pCodigoFIDC,
                                                       string pNumeroCessao,
                                                       List<int> pListaEmpregador,
                                                       DateTime pDataBaseIni, DateTime pDataBaseFim,
                                                       DateTime pDataCessaoIni, DateTime pDataCessaoFim
                                                      )
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDeParcelasCedidas(pCodigoModalidade, pCodigoFIDC, pNumeroCessao, pListaEmpregador, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim);
        }

        /// <summary>
        /// Filters only by launch type and date range; no modality or employer filter.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidosVortX(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDeContratosCedidosVortX(pTipoLancamento, pDataIni, pDataFim);
        }

        /// <summary>
        /// Busca de Contratos Cedidos com FIDC MCC.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidosMCC(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            // Same parameters as the VortX report above.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDeContratosCedidosMCC(pTipoLancamento, pDataIni, pDataFim);
        }

        public DataSet ObterRelatorioPosicaoCarteiraEmpregador(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            // Portfolio position at one reference date, with no FIDC filter.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioPosicaoCarteiraEmpregador(pCodigoModalidade, pListaEmpregador, pDataReferencia);
        }
        /*
         * Empregador Principal
         */
        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorCedidos(int pCodigoModalidade, List<int> pListaEmpregador, int pCodigoFIDC, DateTime pDataReferencia)
        {
            // Ceded version of the position report; adds the FIDC code.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioPosicaoCarteiraEmpregadorCedidos(pCodigoModalidade, pListaEmpregador, pCodigoFIDC, pDataReferencia);
        }
        /*
         * Empregador Principal
         */
        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            // Non-ceded version; same filters as the general position report.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(pCodigoModalidade, pListaEmpregador, pDataReferencia);
        }

        /*
		 * quando e carteira de vencidos com dt base considera a data menos X dias
		 */
        public DataSet ObterRelatorioPosicaoCarteiraVencidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            // pDataReferencia is passed unchanged; no day offset is applied to it here.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioPosicaoCarteiraVencidos(pCodigoModalidade, pListaEmpregador, pDataReferencia);
        }

        public DataSet ObterRelatorioPosicaoCarteiraVencidosCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            // Ceded and non-ceded versions of the overdue report take the same three filters.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioPosicaoCarteiraVencidosCedidos(pCodigoModalidade, pListaEmpregador, pDataReferencia);
        }

        public DataSet ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(pCodigoModalidade, pListaEmpregador, pDataReferencia);
        }

        /// <summary>
        /// Retorna saldo do contrato para o relatorio de operações ativas BIG DATA. Exceção de Contratos FIDIS de dezembro/2016, onde saldo na data = 0.
        /// </summary>
        public DataSet ObterRelatorioOperacoesAtivas(DateTime pDataReferencia)
        {
            // Only the reference date is passed; no contracts are excluded or zeroed in this
            // method.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioOperacoesAtivas(pDataReferencia);
        }

        /* 
		 * Relatório de Conciliação Monetário X Portador, por Cia (Promotora/Financiamento)
		 */
        public DataSet ObterRelatorioDockConciliacaoMonetarioPortador(DateTime pDataReferencia, bool pSintetico)
        {
            // The sintetico flag is passed through unchanged to pick the report the dispatcher
            // builds.
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            return oDao.ObterRelatorioDockConciliacaoMonetarioPortador(pDataReferencia, pSintetico);
        }

        public DataSet ObterOcorrenciasLancadas(DateTime pDataIni, DateTime pDataFim, List<int> pListaOcorrencia)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            // pListaOcorrencia holds the occurrence codes to include, along with the launch date
            // range.
            return oDao.ObterOcorrenciasLancadas(pDataIni, pDataFim, pListaOcorrencia);
        }

        public DataSet ObterRelatorioSeguroSabemi(DateTime pDataInicial, DateTime pDataFinal)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();

            // Filtered by date range only.
            return oDao.ObterRelatorioSeguroSabemi(pDataInicial, pDataFinal);
        }

        /// <summary>
		/// Chama rotina para carregar os contratos que entram no relatório de Cobranca. Isto e, Contratos que estao na base do DOCK
		/// </summary>
		public DataSet ObterRelatorioDeCobranca(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            DispatcherRelatorios oDao = new DispatcherRelatorios();
            // Same filters as the due-date report.
            return oDao.ObterRelatorioDeCobranca(pLoginUsuario, pCodigoModalidade, pListaEmpregador, pDataIni, pDataFim);
        }
    }
}
