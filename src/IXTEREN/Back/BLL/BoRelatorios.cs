/*
 * Report queries for the back office. Every method creates a new DispatcherRelatorios and returns
 * its DataSet untouched, with no check or post-processing here. Most reports share one filter set:
 * modality, promoter, employer list, date range and proposal type. Others add a user login, a
 * second date range, a fund code and assignment number, or only a reference date. Where detailed
 * and summary versions exist, the detailed one passes the literal "N" as its last argument and the
 * summary one calls a separate dispatcher method that takes no flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoRelatorios
    {
        /// <summary>
        /// Detailed version: passes "N" as the last flag; the summary version below goes through the
        /// dispatcher's Sintetico method, which sends "S".
        /// </summary>
        public DataSet ObterOperacoesRealizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni,
            DateTime pDataFim, int pTipoProposta)
        {
            return new DispatcherRelatorios().ObterOperacoesRealizadas(pCodigoModalidade, pCodigoPromotora,
                pListaEmpregador, pDataIni, pDataFim, pTipoProposta, "N");

        }//ObterOperacoesRealizadas

        /// <summary>
        /// Takes the same six filters as the detailed method above, in the same order.
        /// </summary>
        public DataSet ObterOperacoesRealizadasSintetico(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni,
            DateTime pDataFim, int pTipoProposta)
        {
            return new DispatcherRelatorios().ObterOperacoesRealizadasSintetico(pCodigoModalidade, pCodigoPromotora,
                pListaEmpregador, pDataIni, pDataFim, pTipoProposta);

        }//ObterOperacoesRealizadasSintetico

        /// <summary>
        /// Same six filters as the operations reports, passed unchanged.
        /// </summary>
        public DataSet ObterRelatorioCompraDivida(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador,
            DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            return new DispatcherRelatorios().ObterRelatorioCompraDivida(pCodigoModalidade, pCodigoPromotora, pListaEmpregador,
                pDataIni, pDataFim, pTipoProposta);
        }

        /// <summary>
        /// Same signature as ObterRelatorioCompraDivida, passed on in the same order.
        /// </summary>
        public DataSet ObterRelatorioOperacoesRefin(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador,
            DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            return new DispatcherRelatorios().ObterRelatorioOperacoesRefin(pCodigoModalidade, pCodigoPromotora, pListaEmpregador,
                pDataIni, pDataFim, pTipoProposta);
        }

        /// <summary>
        /// Same filters as the realized-operations reports, but there is no summary version and no
        /// flag.
        /// </summary>
        public DataSet ObterOperacoesFinalizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni,
            DateTime pDataFim, int pTipoProposta)
        {
            return new DispatcherRelatorios().ObterOperacoesFinalizadas(pCodigoModalidade, pCodigoPromotora,
                pListaEmpregador, pDataIni, pDataFim, pTipoProposta);

        }//ObterOperacoesFinalizadas

        /// <summary>
        /// Takes two date ranges, pDataIni to pDataFim and pDataBaseIni to pDataBaseFim, plus the
        /// user login, and passes "N" as the last argument like the detailed operations report.
        /// </summary>
        public DataSet ObterRelatorioDeVencimentos(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni,
            DateTime pDataFim, DateTime pDataBaseIni, DateTime pDataBaseFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeVencimentos(
                pLoginUsuario, pCodigoModalidade, pListaEmpregador, pDataIni, pDataFim,
                pDataBaseIni, pDataBaseFim, "N");
        }//ObterRelatorioDeVencimentos

        /// <summary>
        /// Summary version: the same seven arguments, sent to a separate dispatcher method without
        /// the "N" flag.
        /// </summary>
        public DataSet ObterRelatorioDeVencimentosSintetico(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador,
            DateTime pDataIni, DateTime pDataFim, DateTime pDataBaseIni, DateTime pDataBaseFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeVencimentosSintetico(
                pLoginUsuario, pCodigoModalidade, pListaEmpregador, pDataIni, pDataFim,
                pDataBaseIni, pDataBaseFim);
        }//ObterRelatorioDeVencimentosSintetico

        /// <summary>
        /// pHistoricoFinanceiro is placed between modality and employer list and passed on as
        /// given.
        /// </summary>
        public DataSet ObterRelatorioDeMovimentacaoFinanceira(string pLoginUsuario, int pCodigoModalidade, int pHistoricoFinanceiro,
                                List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeMovimentacaoFinanceira(pLoginUsuario,
                pCodigoModalidade, pHistoricoFinanceiro, pListaEmpregador, pDataIni, pDataFim);

        }//ObterRelatorioDeMovimentacaoFinanceira

        /// <summary>
        /// Uses two date ranges, base dates first and then assignment dates, and pCodigoFIDC and
        /// pNumeroCessao are passed as given.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidos(int pCodigoModalidade, int pCodigoFIDC, string pNumeroCessao,
                                List<int> pListaEmpregador, DateTime pDataBaseIni, DateTime pDataBaseFim, DateTime pDataCessaoIni, DateTime pDataCessaoFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeContratosCedidos(
                pCodigoModalidade, pCodigoFIDC, pNumeroCessao, pListaEmpregador, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim);

        }//ObterRelatorioDeContratosCedidos

        /// <summary>
        /// Takes exactly the same arguments, in the same order, as
        /// ObterRelatorioDeContratosCedidos.
        /// </summary>
        public DataSet ObterRelatorioDeParcelasCedidas(int pCodigoModalidade, int pCodigoFIDC, string pNumeroCessao,
                                List<int> pListaEmpregador, DateTime pDataBaseIni, DateTime pDataBaseFim, DateTime pDataCessaoIni, DateTime pDataCessaoFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeParcelasCedidas(
                pCodigoModalidade, pCodigoFIDC, pNumeroCessao, pListaEmpregador, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim);

        }//ObterRelatorioDeParcelasCedidas

        /// <summary>
        /// Filters only by a string launch type and a date range, and so does the next method.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidosVortX(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeContratosCedidosVortX(pTipoLancamento, pDataIni, pDataFim);

        }//ObterRelatorioDeContratosCedidosVortX

        public DataSet ObterRelatorioDeContratosCedidosMCC(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeContratosCedidosMCC(pTipoLancamento, pDataIni, pDataFim);

        }//ObterRelatorioDeContratosCedidosMCC

        /// <summary>
        /// Of the three employer portfolio reports, only the Cedidos one takes pCodigoFIDC, placed
        /// between the employer list and the reference date.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraEmpregador(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioPosicaoCarteiraEmpregador(pCodigoModalidade,
                pListaEmpregador, pDataReferencia);

        }//ObterRelatorioPosicaoCarteiraEmpregador

        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorCedidos(int pCodigoModalidade, List<int> pListaEmpregador, int pCodigoFIDC, DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioPosicaoCarteiraEmpregadorCedidos(pCodigoModalidade,
                pListaEmpregador, pCodigoFIDC, pDataReferencia);

        }//ObterRelatorioPosicaoCarteiraEmpregadorCedidos

        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(pCodigoModalidade,
                pListaEmpregador, pDataReferencia);

        }//ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos

        /// <summary>
        /// The overdue portfolio trio follows the same pattern: only the Cedidos version takes
        /// pCodigoFIDC.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraVencidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioPosicaoCarteiraVencidos(pCodigoModalidade,
                pListaEmpregador, pDataReferencia);
        }

        public DataSet ObterRelatorioPosicaoCarteiraVencidosCedidos(int pCodigoModalidade, List<int> pListaEmpregador, int pCodigoFIDC, DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioPosicaoCarteiraVencidosCedidos(pCodigoModalidade,
                pListaEmpregador, pCodigoFIDC, pDataReferencia);
        }

        public DataSet ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(pCodigoModalidade,
                pListaEmpregador, pDataReferencia);

        }//ObterRelatorioPosicaoCarteiraVencidosNaoCedidos

        /// <summary>
        /// Filters only by a reference date.
        /// </summary>
        public DataSet ObterRelatorioOperacoesAtivas(DateTime pDataReferencia)
        {
            return new DispatcherRelatorios().ObterRelatorioOperacoesAtivas(pDataReferencia);

        }//ObterRelatorioOperacoesAtivas

        /// <summary>
        /// Here the summary choice is a bool parameter, unlike the reports above that use separate
        /// methods or an "N" string.
        /// </summary>
        public DataSet ObterRelatorioDockConciliacaoMonetarioPortador(DateTime pDataReferencia, bool pSintetico)
        {
            return new DispatcherRelatorios().ObterRelatorioDockConciliacaoMonetarioPortador(pDataReferencia, pSintetico);

        }//ObterRelatorioDockConciliacaoMonetarioPortador

        /// <summary>
        /// Filters by a date range and a list of occurrence codes.
        /// </summary>
        public DataSet ObterOcorrenciasLancadas(DateTime pDataIni, DateTime pDataFim, List<int> pListaOcorrencia)
        {
            return new DispatcherRelatorios().ObterOcorrenciasLancadas(pDataIni, pDataFim, pListaOcorrencia);

        }//ObterOcorrenciasLancadas

        /// <summary>
        /// Filters only by a date range.
        /// </summary>
        public DataSet ObterRelatorioSeguroSabemi(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherRelatorios().ObterRelatorioSeguroSabemi(pDataInicial, pDataFinal);

        }//ObterRelatorioSeguroSabemi

        /// <summary>
        /// Same login, modality and employer filters as the maturity report, but with a single date
        /// range and no detail flag.
        /// </summary>
        public DataSet ObterRelatorioDeCobranca(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni,
            DateTime pDataFim)
        {
            return new DispatcherRelatorios().ObterRelatorioDeCobranca(pLoginUsuario, pCodigoModalidade, pListaEmpregador, pDataIni, pDataFim);

        }//ObterRelatorioDeCobranca
    }
}
