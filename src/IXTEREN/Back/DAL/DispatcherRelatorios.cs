/*
 * Fetches report data by building an ordered array of filter values and handing it, with a stored
 * procedure name from the constants below, to AcessoTabelasIXTEREN.ObterRegistros, whose DataSet
 * is returned unchanged. Most methods first flatten a list of integer codes into one
 * semicolon-terminated string, because each filter travels as a single array element. Some methods
 * add values the caller never supplies: the current date, an S/N flag, or both. The two synthetic
 * variants only call their general method with "S", and the Dock method chooses between two
 * procedures by a flag. The class has no fields of its own besides these constants.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherRelatorios : DispatcherBaseJD
    {
        #region Declaracao

        /// <summary>
        /// Procedure names, one per report. Each method runs exactly one of them, except the Dock
        /// conciliation method, which picks one of two. Changing a constant's text changes which
        /// procedure runs, and nothing in this class checks it.
        /// </summary>
        private const string PROC_RL_OPERACOES_REALIZADAS = "JD_SP_RL_OPERACOES_REALIZADAS_V31";
        private const string PROC_RL_OPERACOES_FINALIZADAS = "JD_SP_RL_OPERACOES_FINALIZADAS_V2";
        private const string PROC_RL_OPERACOES_REFIN = "JD_SP_RL_OPERACOES_REFIN_V2";
        private const string PROC_RL_COMPRA_DIVIDA = "JD_SP_RL_COMPRA_DIVIDA_V4";
        private const string PROC_RL_VENCIMENTOS = "JD_SP_RL_VENCIMENTOS_V18";

        private const string PROC_RL_MOVIMENTACAO_FINANCEIRA = "JD_SP_RL_MOVIMENTACAO_FINANCEIRA_V13";

        private const string PROC_RL_CONTRATOS_CEDIDOS = "JD_SP_RL_CONTRATOS_CEDIDOS_V15";
        private const string PROC_RL_PARCELAS_CEDIDAS = "JD_SP_RL_PARCELAS_CEDIDAS_V13";

        private const string PROC_RL_CONTRATOS_CEDIDOS_VORTX = "JD_SP_RL_CONTRATOS_CEDIDOS_VORTX_V3";
        private const string PROC_RL_CONTRATOS_CEDIDOS_MCC = "JD_SP_RL_CONTRATOS_CEDIDOS_MCC";
        private const string PROC_RL_POSICAO_CARTEIRA_EMPREGADOR = "JD_SP_RL_POSICAO_CARTEIRA_EMPREGADOR_V17";
        private const string PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_CEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_EMPREGADOR_CEDIDO_V19";
        private const string PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_NAOCEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_EMPREGADOR_NAOCEDIDO_V18";
        private const string PROC_RL_POSICAO_CARTEIRA_VENCIDOS = "JD_SP_RL_POSICAO_CARTEIRA_VENCIDOS_V11";
        private const string PROC_RL_POSICAO_CARTEIRA_VENCIDOS_CEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_VENCIDOS_CEDIDO_V13";
        private const string PROC_RL_POSICAO_CARTEIRA_VENCIDOS_NAOCEDIDO = "JD_SP_RL_POSICAO_CARTEIRA_VENCIDOS_NAOCEDIDO_V11";
        private const string PROC_RL_CONTRATOS_ATIVOS = "JD_SP_RL_CONTRATOS_ATIVOS";

        private const string PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_ANALITICO = "JD_SP_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_ANALITICO";
        private const string PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_SINTETICO = "JD_SP_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_SINTETICO";

        private const string PROC_RL_OCORRENCIAS_LANCADAS = "JD_SP_RL_OCORRENCIAS_LANCADAS_V4";

        private const string PROC_PRODUCAO_SEGURO = "JD_SP_RL_PRODUCAO_SEGURO_V1";

        private const string PROC_RL_COBRANCA = "JD_SP_RL_COBRANCA_V3";

        #endregion

        public DispatcherRelatorios():base()
        {
        }

        /// <summary>
        /// Operations report. pIndicaSintetico defaults to "N" and is sent as the last array value.
        /// ObterOperacoesRealizadasSintetico is the member that passes "S".
        /// </summary>
        public System.Data.DataSet ObterOperacoesRealizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta, string pIndicaSintetico = "N")
        {
            // Employer codes are joined with a semicolon after each one, the last included. [10,
            // 25] gives "10;25;" and an empty list gives the empty string. A null list throws
            // NullReferenceException at the foreach. The same loop recurs in most methods below.
            global::System.String sCodigoEmpregador = string.Empty;
            foreach(var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            // The array carries values only, with no parameter names, so its order is all that
            // pairs each value with the procedure's inputs. Here the joined employer string is
            // third, between the promotora code and the start date.
            object[] valores = { pCodigoModalidade, pCodigoPromotora, sCodigoEmpregador, pDataIni, pDataFim, pTipoProposta, pIndicaSintetico };
            // Because valores is passed by ref, ObterRegistros may update or replace the array,
            // but nothing here reads it after the call.
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_OPERACOES_REALIZADAS, ref valores);
        }

        public System.Data.DataSet ObterOperacoesRealizadasSintetico(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            // Same query with the flag set to "S"; every other argument is forwarded unchanged.
            return this.ObterOperacoesRealizadas(pCodigoModalidade, pCodigoPromotora, pListaEmpregador, pDataIni, pDataFim, pTipoProposta, "S");
        }


        /// <summary>
        /// Sends the same six values in the same order as ObterRelatorioOperacoesRefin and
        /// ObterOperacoesFinalizadas; only the procedure constant differs. Unlike
        /// ObterOperacoesRealizadas, no S/N flag is sent.
        /// </summary>
        public System.Data.DataSet ObterRelatorioCompraDivida(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, pCodigoPromotora, sCodigoEmpregador, pDataIni, pDataFim, pTipoProposta };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_COMPRA_DIVIDA, ref valores);
        }

        /// <summary>
        /// Differs from ObterRelatorioCompraDivida only in calling PROC_RL_OPERACOES_REFIN.
        /// </summary>
        public System.Data.DataSet ObterRelatorioOperacoesRefin(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, pCodigoPromotora, sCodigoEmpregador, pDataIni, pDataFim, pTipoProposta };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_OPERACOES_REFIN, ref valores);
        }

        /// <summary>
        /// Differs from ObterRelatorioCompraDivida only in calling PROC_RL_OPERACOES_FINALIZADAS.
        /// </summary>
        public System.Data.DataSet ObterOperacoesFinalizadas(int pCodigoModalidade, int pCodigoPromotora, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim, int pTipoProposta)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, pCodigoPromotora, sCodigoEmpregador, pDataIni, pDataFim, pTipoProposta };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_OPERACOES_FINALIZADAS, ref valores);
        }


        /// <summary>
        /// Maturities report. Unlike the other date-range reports, it takes two ranges
        /// (pDataIni/pDataFim and pDatabaseIni/pDatabaseFim) plus the user's login. The joined
        /// employer string is the fourth array value.
        /// </summary>
        public System.Data.DataSet ObterRelatorioDeVencimentos(global::System.String pLoginUsuario, global::System.Int32 pCodigoModalidade, List<int> pListaEmpregador, global::System.DateTime pDataIni, global::System.DateTime pDataFim, global::System.DateTime pDatabaseIni, global::System.DateTime pDatabaseFim, string pIndicaSintetico = "N")
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            // DateTime.Now.Date is the local date at 00:00, read when the array is built, and it
            // goes first. Two calls with identical arguments, made just before and just after
            // midnight, therefore send different first values.
            object[] valores = { System.DateTime.Now.Date, pLoginUsuario, pCodigoModalidade, sCodigoEmpregador, pDataIni, pDataFim, pDatabaseIni, pDatabaseFim, pIndicaSintetico };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_VENCIMENTOS, ref valores);
        }

        public System.Data.DataSet ObterRelatorioDeVencimentosSintetico(global::System.String pLoginUsuario, global::System.Int32 pCodigoModalidade, List<int> pListaEmpregador, global::System.DateTime pDataIni, global::System.DateTime pDataFim, global::System.DateTime pDatabaseIni, global::System.DateTime pDatabaseFim)
        {
            // Forwards every argument with the flag "S", which lands as the ninth and last array
            // value.
            return this.ObterRelatorioDeVencimentos(pLoginUsuario, pCodigoModalidade, pListaEmpregador, pDataIni, pDataFim, pDatabaseIni, pDatabaseFim, "S");
        }

        /// <summary>
        /// Uses the same leading values as the maturities report: today's date, login, modality,
        /// employer string and date range. It stops after the first range and sends no flag.
        /// </summary>
        public DataSet ObterRelatorioDeCobranca(string pLoginUsuario, int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { System.DateTime.Now.Date, pLoginUsuario, pCodigoModalidade, sCodigoEmpregador, pDataIni, pDataFim };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_COBRANCA, ref valores);
        }
        /// <summary>
        /// Financial movement report. The login comes first here with no current date, and
        /// pHistoricoFinanceiro sits between the modality and the employer string.
        /// </summary>
        public DataSet ObterRelatorioDeMovimentacaoFinanceira(string pLoginUsuario, int pCodigoModalidade, int pHistoricoFinanceiro, List<int> pListaEmpregador, DateTime pDataIni, DateTime pDataFim)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pLoginUsuario, pCodigoModalidade, pHistoricoFinanceiro, sCodigoEmpregador, pDataIni, pDataFim};
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_MOVIMENTACAO_FINANCEIRA, ref valores);
        }

        /// <summary>
        /// Ceded contracts report, filtered by FIDC code and assignment number. pNumeroCessao is
        /// put into the array as given, so a null or empty value is passed along unchanged.
        /// </summary>
        public global::System.Data.DataSet ObterRelatorioDeContratosCedidos(global::System.Int32 pCodigoModalidade, global::System.Int32 pCodigoFIDC, global::System.String pNumeroCessao, List <int> pListaEmpregador, global::System.DateTime pDataBaseIni, global::System.DateTime pDataBaseFim, global::System.DateTime pDataCessaoIni, global::System.DateTime pDataCessaoFim)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            // Here today's date is appended last, after both date ranges, rather than first as in
            // the maturities and collection reports.
            object[] valores = { pCodigoModalidade, pCodigoFIDC, pNumeroCessao, sCodigoEmpregador, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim, System.DateTime.Now.Date};
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_CONTRATOS_CEDIDOS, ref valores);
        }
        /// <summary>
        /// Uses the same arguments and array layout as ObterRelatorioDeContratosCedidos; only the
        /// procedure differs.
        /// </summary>
        public global::System.Data.DataSet ObterRelatorioDeParcelasCedidas(global::System.Int32 pCodigoModalidade, global::System.Int32 pCodigoFIDC, global::System.String pNumeroCessao, List<int> pListaEmpregador, global::System.DateTime pDataBaseIni, global::System.DateTime pDataBaseFim, global::System.DateTime pDataCessaoIni, global::System.DateTime pDataCessaoFim)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, pCodigoFIDC, pNumeroCessao, sCodigoEmpregador, pDataBaseIni, pDataBaseFim, pDataCessaoIni, pDataCessaoFim, System.DateTime.Now.Date };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_PARCELAS_CEDIDAS, ref valores);
        }

        /// <summary>
        /// Takes no employer list. The entry type string and the date range go straight into the
        /// array in parameter order.
        /// </summary>
        public System.Data.DataSet ObterRelatorioDeContratosCedidosVortX(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            object[] valores = { pTipoLancamento, pDataIni, pDataFim };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_CONTRATOS_CEDIDOS_VORTX, ref valores);
        }

        /// <summary>
        /// Sends the same three values as ObterRelatorioDeContratosCedidosVortX, to
        /// PROC_RL_CONTRATOS_CEDIDOS_MCC.
        /// </summary>
        public System.Data.DataSet ObterRelatorioDeContratosCedidosMCC(string pTipoLancamento, DateTime pDataIni, DateTime pDataFim)
        {
            object[] valores = { pTipoLancamento, pDataIni, pDataFim };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_CONTRATOS_CEDIDOS_MCC, ref valores);
        }

        /// <summary>
        /// Portfolio position on a single reference date: the modality, the joined employer string
        /// and the date, with no range.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraEmpregador(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, sCodigoEmpregador, pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_EMPREGADOR, ref valores);
        }

        /// <summary>
        /// Ceded variant. pCodigoFIDC sits between the employer string and the reference date, so
        /// this array has four values, against three in the non-ceded and whole-portfolio variants.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorCedidos(int pCodigoModalidade, List<int> pListaEmpregador, int pCodigoFIDC, DateTime pDataReferencia)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, sCodigoEmpregador, pCodigoFIDC, pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_CEDIDO, ref valores);
        }

        public DataSet ObterRelatorioPosicaoCarteiraEmpregadorNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, sCodigoEmpregador, pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_EMPREGADOR_NAOCEDIDO, ref valores);
        }

        /// <summary>
        /// The three overdue variants mirror the three employer-position variants above value for
        /// value; only the procedure constants differ.
        /// </summary>
        public DataSet ObterRelatorioPosicaoCarteiraVencidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, sCodigoEmpregador, pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_VENCIDOS, ref valores);
        }

        public DataSet ObterRelatorioPosicaoCarteiraVencidosCedidos(int pCodigoModalidade, List<int> pListaEmpregador, int pCodigoFIDC, DateTime pDataReferencia)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, sCodigoEmpregador, pCodigoFIDC, pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_VENCIDOS_CEDIDO, ref valores);
        }

        public DataSet ObterRelatorioPosicaoCarteiraVencidosNaoCedidos(int pCodigoModalidade, List<int> pListaEmpregador, DateTime pDataReferencia)
        {
            global::System.String sCodigoEmpregador = string.Empty;
            foreach (var codEmpregador in pListaEmpregador)
            {
                sCodigoEmpregador = sCodigoEmpregador + System.Convert.ToString(codEmpregador) + ";";
            }

            object[] valores = { pCodigoModalidade, sCodigoEmpregador, pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_POSICAO_CARTEIRA_VENCIDOS_NAOCEDIDO, ref valores);
        }

        /// <summary>
        /// Only the reference date is sent, with no modality or employer filter.
        /// </summary>
        public DataSet ObterRelatorioOperacoesAtivas(DateTime pDataReferencia)
        {
            object[] valores = { pDataReferencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_CONTRATOS_ATIVOS, ref valores);
        }
        /// <summary>
        /// Both branches send the same one-element array. pSintetico alone decides the procedure:
        /// true runs the synthetic one, false the analytic one.
        /// </summary>
        public DataSet ObterRelatorioDockConciliacaoMonetarioPortador(DateTime pDataReferencia, bool pSintetico)
        {
            object[] valores = { pDataReferencia };
            if (pSintetico)
            {
                return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_SINTETICO, ref valores);
            }
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_DOCK_CONCILIACAO_MONETARIO_PORTADOR_ANALITICO, ref valores);
        }

        /// <summary>
        /// Occurrence codes are joined with the same semicolon pattern as employer codes ([3, 7]
        /// gives "3;7;"). The string goes last, after the date range.
        /// </summary>
        public DataSet ObterOcorrenciasLancadas(DateTime pDataIni,DateTime pDataFim, List<int> pListaOcorrencia)
        {
            global::System.String sCodigoOcorrencia = string.Empty;
            foreach (var codOcorrencia in pListaOcorrencia)
            {
                sCodigoOcorrencia = sCodigoOcorrencia + System.Convert.ToString(codOcorrencia) + ";";
            }

            object[] valores = { pDataIni, pDataFim, sCodigoOcorrencia };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_RL_OCORRENCIAS_LANCADAS, ref valores);
        }
        /// <summary>
        /// Only the two dates are sent, start first, then end.
        /// </summary>
        public global::System.Data.DataSet ObterRelatorioSeguroSabemi(global::System.DateTime pDataInicial, global::System.DateTime pDataFinal)
        {
            object[] valores = { pDataInicial, pDataFinal };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_PRODUCAO_SEGURO, ref valores);
        }
    }
}
