/*
 * Builds parameter arrays for report stored procedures and returns whatever DataSet
 * AcessoTabelasJD.ObterRegistros produces, with no post-processing of rows. Every method is
 * stateless: it collects its arguments into an object array whose element order is the only link
 * to the procedure's parameters. Methods that filter by several employers or occurrence codes
 * first flatten the List<int> into one string in which each code is followed by a semicolon. Some
 * reports also pass the server's current local date, with the time stripped, alongside the
 * caller's dates.
 */
using IXTEREN.Dados;
using TELVOVIO.BPOBack.DML;
using System;
using System.Collections.Generic;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Dispatcher de relatórios
    /// </summary>
    internal class DispatcherRelatorios : DispatcherBaseJD
    {

        #region Constantes/Campos

        /// <summary>
        /// Each constant is the name of the stored procedure one report method runs. The
        /// reconciliation report uses two of them and picks one with a flag. Renaming a procedure
        /// on the database side means changing only its constant here.
        /// </summary>
        private const string PROC_RL_OPERACOES_REALIZADAS = "JD_SP_RL_OPERACOES_REALIZADAS_V21";
        private const string PROC_RL_OPERACOES_FINALIZADAS = "JD_SP_RL_OPERACOES_FINALIZADAS_V2";
        private const string PROC_RL_VENCIMENTOS = "JD_SP_RL_VENCIMENTOS_V14";
        private const string PROC_RL_MOVIMENTACAO_FINANCEIRA = "JD_SP_RL_MOVIMENTACAO_FINANCEIRA_V13";
        private const string PROC_RL_CONTRATOS_CEDIDOS = "JD_SP_RL_CONTRATOS_CEDIDOS_V14";
        private const string PROC_RL_PARCELAS_CEDIDAS = "JD_SP_RL_PARCELAS_CEDIDAS_V12";
        private const string PROC_RL_CONTRATOS_CEDIDOS_VORTX = "JD_SP_RL_CONTRATOS_CEDIDOS_VORTX_V3";
        private const string PROC_RL_CONTRATOS_CEDIDOS_MCC = "JD_SP_RL_CONTRATOS_CEDIDOS_MCC";
        private const string PROC_RL_POSICAO_CARTEIRA_EMPREGADOR = "JD_SP_RL_POSICAO_CARTEIRA_EMPREGADOR_V15";
        private const string PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_CEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_EMPREGADOR_CEDIDO_V17";
        private const string PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_NAOCEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_EMPREGADOR_NAOCEDIDO_V16";
        private const string PROC_RL_POSICAO_CARTEIRA_VENCIDOS = "JD_SP_RL_POSICAO_CARTEIRA_VENCIDOS_V10";
        private const string PROC_RL_POSICAO_CARTEIRA_VENCIDOS_CEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_VENCIDOS_CEDIDO_V10";
        private const string PROC_RL_POSICAO_CARTEIRA_VENCIDOS_NAOCEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_VENCIDOS_NAOCEDIDO_V10";
        private const string PROC_RL_CONTRATOS_ATIVOS = "JD_SP_RL_CONTRATOS_ATIVOS";
        private const string PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_ANALITICO = "JD_SP_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_ANALITICO";
        private const string PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_SINTETICO = "JD_SP_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_SINTETICO";
        private const string PROC_RL_OCORRENCIAS_LANCADAS = "JD_SP_RL_OCORRENCIAS_LANCADAS_V4";
        private const string PROC_PRODUCAO_SEGURO = "JD_SP_RL_PRODUCAO_SEGURO_V1";
        private const string PROC_RL_COBRANCA = "JD_SP_RL_COBRANCA_V3";

        #endregion Constantes/Campos

        #region Construtores

        public DispatcherRelatorios() { }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Runs the realized-operations report. The employer codes are flattened into a single
        /// semicolon-terminated string, placed third in the array after modality and promoter.
        /// </summary>
        public DataSet ObterOperacoesRealizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            // Starts empty, so an empty employer list reaches the procedure as an empty string
            // rather than null. A null list makes the foreach throw before any database call.
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                // Appends the code and then a separator, so the string always ends with a
                // semicolon. For example, [12, 7] becomes "12;7;".
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            // The argument order must match the procedure's parameter order, because the array
            // carries no names.
            object[] lParametros = new object[] { pCodigoModalidade, pCodigoPromotora, lEmpregadores, pDataIni, pDataFim, pTipoProposta };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_OPERACOES_REALIZADAS, ref lParametros);
        }

        /// <summary>
        /// Same argument layout and employer flattening as ObterOperacoesRealizadas, but it runs
        /// the finalized-operations procedure.
        /// </summary>
        public DataSet ObterOperacoesFinalizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, pCodigoPromotora, lEmpregadores, pDataIni, pDataFim, pTipoProposta };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_OPERACOES_FINALIZADAS, ref lParametros);
        }

        /// <summary>
        /// The maturity report takes the user's login and modality before the employer string and
        /// date range.
        /// </summary>
        public DataSet ObterRelatorioDeVencimentos(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            // Today's date, with the time set to midnight, is the first argument, ahead of the
            // login. A call made in the afternoon still passes only the day.
            object[] lParametros = new object[] { DateTime.Now.Date, pLoginUsuario, pCodigoModalidade, lEmpregadores, pDataIni, pDataFim };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_VENCIMENTOS, ref lParametros);
        }

        /// <summary>
        /// Builds exactly the same argument array as ObterRelatorioDeVencimentos, including today's
        /// date in first position, and differs only in the procedure it runs.
        /// </summary>
        public DataSet ObterRelatorioDeCobranca(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { DateTime.Now.Date, pLoginUsuario, pCodigoModalidade, lEmpregadores, pDataIni, pDataFim };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_COBRANCA, ref lParametros);
        }

        /// <summary>
        /// The financial movement history code sits between modality and the employer string.
        /// Unlike the maturity and collection reports, no current date is sent.
        /// </summary>
        public DataSet ObterRelatorioDeMovimentacaoFinanceira(string pLoginUsuario, int pCodigoModalidade, int pHistoricoFinanceiro, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            // The login comes first here, not the current date.
            object[] lParametros = new object[] { pLoginUsuario, pCodigoModalidade, pHistoricoFinanceiro, lEmpregadores, pDataIni, pDataFim };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_MOVIMENTACAO_FINANCEIRA, ref lParametros);
        }

        /// <summary>
        /// The report takes two independent date ranges, one for base date and one for assignment
        /// date, plus a fund code and an assignment number passed through as a string.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidos(int pCodigoModalidade, int pCodigoFIDC, string pNumeroCessao, List<int> pListaEmpregador, DateTime pDataBaseIni, DateTime pDataBaseFim, DateTime pDataCessaoIni, DateTime pDataCessaoFim)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            // Today's date is appended as the ninth and last argument, after both date ranges.
            object[] lParametros = new object[] { pCodigoModalidade, pCodigoFIDC, pNumeroCessao, lEmpregadores, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim, DateTime.Now.Date };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_CONTRATOS_CEDIDOS, ref lParametros);
        }

        /// <summary>
        /// Same nine-argument layout as ObterRelatorioDeContratosCedidos, with today's date last,
        /// sent to the assigned-installments procedure.
        /// </summary>
        public DataSet ObterRelatorioDeParcelasCedidas(int pCodigoModalidade, int pCodigoFIDC, string pNumeroCessao, List<int> pListaEmpregador, DateTime pDataBaseIni, DateTime pDataBaseFim, DateTime pDataCessaoIni, DateTime pDataCessaoFim)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, pCodigoFIDC, pNumeroCessao, lEmpregadores, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim, DateTime.Now.Date };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_PARCELAS_CEDIDAS, ref lParametros);
        }

        /// <summary>
        /// Takes no employer filter, only a launch-type string and a date range, in that order.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidosVortX(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            object[] lParametros = new object[] { pTipoLancamento, pDataIni, pDataFim };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_CONTRATOS_CEDIDOS_VORTX, ref lParametros);
        }

        /// <summary>
        /// Builds the same three-argument array as ObterRelatorioDeContratosCedidosVortX for a
        /// different procedure.
        /// </summary>
        public DataSet ObterRelatorioDeContratosCedidosMCC(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            object[] lParametros = new object[] { pTipoLancamento, pDataIni, pDataFim };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_CONTRATOS_CEDIDOS_MCC, ref lParametros);
        }

        /// <summary>
        /// Portfolio position by employer at a single reference date, using modality, flattened
        /// employers and date.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraEmpregador(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, lEmpregadores, pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_EMPREGADOR, ref lParametros);
        }
        /// <summary>
        /// Of the six portfolio-position methods, only this one adds a fund code, placed between
        /// the employer string and the reference date.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorCedidos(int pCodigoModalidade, List<int> pListaEmpregador, int pCodigoFIDC, DateTime pDataReferencia)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            // The fund code is third and the date fourth. Swapping them would misalign the
            // procedure's positional parameters.
            object[] lParametros = new object[] { pCodigoModalidade, lEmpregadores, pCodigoFIDC, pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_CEDIDO, ref lParametros);
        }
        /// <summary>
        /// Same three-argument layout as ObterRelatorioPosicaoCarteiraEmpregador, restricted to the
        /// not-assigned procedure.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, lEmpregadores, pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_NAOCEDIDO, ref lParametros);
        }
        /// <summary>
        /// Overdue-portfolio position, using the same modality, employer string and date layout as
        /// the employer-position reports.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraVencidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, lEmpregadores, pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_VENCIDOS, ref lParametros);
        }
        /// <summary>
        /// Assigned variant of the overdue-portfolio report, with no fund code, unlike the assigned
        /// employer-position report.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraVencidosCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, lEmpregadores, pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_VENCIDOS_CEDIDO, ref lParametros);
        }
        /// <summary>
        /// Not-assigned variant of the overdue-portfolio report, using the same three arguments.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            string lEmpregadores = string.Empty;

            foreach (var lEmpregador in pListaEmpregador)
            {
                lEmpregadores = lEmpregadores + Convert.ToString(lEmpregador) + ";";
            }

            object[] lParametros = new object[] { pCodigoModalidade, lEmpregadores, pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_VENCIDOS_NAOCEDIDO, ref lParametros);
        }

        /// <summary>
        /// The only filter is the reference date.
        /// </summary>
        public DataSet ObterRelatorioOperacoesAtivas(DateTime pDataReferencia)
        {
            object[] lParametros = new object[] { pDataReferencia };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_CONTRATOS_ATIVOS, ref lParametros);
        }
        /// <summary>
        /// Both procedures receive the same one-element array. The flag decides only which one
        /// runs: true runs the summary procedure, false runs the detailed one.
        /// </summary>
        public DataSet ObterRelatorioDockConciliacaoMonetarioPortador(DateTime pDataReferencia, bool pSintetico)
        {
            object[] lParametros = new object[] { pDataReferencia };

            if (pSintetico)
                return AcessoTabelasJD.ObterRegistros(PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_SINTETICO, ref lParametros);
            else
                return AcessoTabelasJD.ObterRegistros(PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_ANALITICO, ref lParametros);
        }
        /// <summary>
        /// Flattens occurrence codes the same way employers are flattened elsewhere. Here the list
        /// is the last argument, after the date range.
        /// </summary>
        public DataSet ObterOcorrenciasLancadas(DateTime pDataIni, DateTime pDataFim, List<int> pListaOcorrencia)
        {
            // An empty occurrence list is sent as an empty string. For example, [3, 5] becomes
            // "3;5;".
            string lOcorrencias = string.Empty;

            foreach (var lOcorrencia in pListaOcorrencia)
            {
                lOcorrencias = lOcorrencias + Convert.ToString(lOcorrencia) + ";";
            }

            // The date range comes first, so this order differs from the employer-filtered
            // reports, where the list precedes the dates.
            object[] lParametros = new object[] { pDataIni, pDataFim, lOcorrencias };
            return AcessoTabelasJD.ObterRegistros(PROC_RL_OCORRENCIAS_LANCADAS, ref lParametros);
        }
        #endregion Métodos

        /// <summary>
        /// Runs the insurance production report over a start and end date, passed in that order
        /// with no other filter.
        /// </summary>
        public DataSet ObterRelatorioSeguroSabemi(DateTime pDataInicial, DateTime pDataFinal)
        {
            object[] lParametros = new object[] { pDataInicial, pDataFinal };
            return AcessoTabelasJD.ObterRegistros(PROC_PRODUCAO_SEGURO, ref lParametros);
        }
    }
}
