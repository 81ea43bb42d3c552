/*
 * Prepares and runs cession and repurchase launches and queries the operations and installments
 * involved, calling stored procedures with positional arrays. For launches, raw SQL recreates a
 * session temporary table, line-writing calls insert one numbered line per procedure call, and a
 * separate launch call takes a file ID. Lists of employer and promoter codes are flattened into
 * semicolon-terminated strings before being sent. Operation and installment lookups map rows of
 * the first result table into collection objects, while the other queries return the DataSet
 * unmapped.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Métodos que chamam procedures do Banco de Dados
    /// </summary>
    internal class DispatcherCessaoOperacao : DispatcherBaseJD
    {
        #region Constantes

        private const string PROC_CESSAO_OPERACAO_CONSULTAR = "JD_SP_CESSAO_OPERACAO_CONSULTAR_V2";
        private const string PROC_CESSAO_PARCELAS_CONSULTAR = "JD_SP_CESSAO_PARCELAS_CONSULTAR_V2";

        private const string PROC_CESSAO_GRAVAR_LINHA_PARCCESSAO = "JD_SP_CESSAO_GRAVAR_LINHA_PARCCESSAO_V2";
        private const string PROC_CESSAO_GRAVAR_LINHA_PARCRECOMPRA = "JD_SP_CESSAO_GRAVAR_LINHA_PARCRECOMPRA";
        private const string PROC_CESSAO_LANCAR = "JD_SP_CESSAO_LANCAR_V5";
        private const string PROC_CESSAO_RECOMPRAR = "JD_SP_CESSAO_RECOMPRAR_V4";

        private const string PROC_CESSAO_CONSULTAR_OPERACOES_RESUMO = "JD_SP_CESSAO_CONSULTAR_OPERACOES_RESUMO_V6";
        private const string PROC_CESSAO_CONSULTAR_OPERACOES_LANCAMENTO = "JD_SP_CESSAO_CONSULTAR_OPERACOES_LANCAMENTO_V6";
        private const string PROC_CESSAO_CONSULTAR_PROPOSTA_LANCAMENTO = "JD_SP_CESSAO_CONSULTAR_PROPOSTA_LANCAMENTO_V3";

        private const string PROC_CESSAO_CONTRATOS_CEDIDOS = "JD_SP_CESSAO_CONTRATOS_CEDIDOS_V3";
        private const string PROC_CESSAO_PARCELAS_CEDIDAS = "JD_SP_CESSAO_PARCELAS_CEDIDAS_V3";


        #endregion Constantes

        #region LANÇAMENTO CESSÃO/RECOMPRA

        /// <summary>
        /// In SQL Server a #-prefixed table exists only in the session that created it, so later
        /// statements see it only if they run on the same connection. The drop-if-exists lets the
        /// method be called again in one session, and doing so discards lines written earlier.
        /// </summary>
        public void CriarTabelaTemporariaCessaoLancamento()
        {
            string vQuery = @"IF OBJECT_ID('tempdb..#PARCCESSAO') IS NOT NULL DROP TABLE #PARCCESSAO
                CREATE TABLE #PARCCESSAO ( PCNRLINHA INT, PCNRCESS VARCHAR(20), PCDTCESS SMALLDATETIME, PCNROPER VARCHAR(15), PCNRPARC INT, PCVLRCED FLOAT, PCCODERRO INT, PCDSCERRO VARCHAR(300)) ";
            AcessoTabelasIXTEREN.ExecutarQuery(vQuery);
        }

        /// <summary>
        /// Writes one line per call. The six values follow the column order of #PARCCESSAO from
        /// PCNRLINHA to PCVLRCED, with pNumeroContrato in the operation-number position. The two
        /// error columns are not among the values sent.
        /// </summary>
        public void GravarLinhaPARCCESSAO(int pNumeroLinha, string pNumeroCessao, DateTime pDataCessao, string pNumeroContrato, int pNumeroParcela, double pValorCedido)
        {
            object[] vParametros = new object[] { pNumeroLinha, pNumeroCessao, pDataCessao, pNumeroContrato, pNumeroParcela, pValorCedido };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_GRAVAR_LINHA_PARCCESSAO, ref vParametros);
        }

        /// <summary>
        /// Repurchase counterpart of the cession table, with the same drop-and-recreate behaviour
        /// but no date or value columns.
        /// </summary>
        public void CriarTabelaTemporariaCessaoRecompra()
        {
            string vQuery = @"IF OBJECT_ID('tempdb..#PARCRECOMPRA') IS NOT NULL DROP TABLE #PARCRECOMPRA
                CREATE TABLE #PARCRECOMPRA ( PRNRLINHA INT, PRNRCESS VARCHAR(20), PRNROPER VARCHAR(15), PRNRPARC INT, PRCODERRO INT, PRDSCERRO VARCHAR(300)) ";
            AcessoTabelasIXTEREN.ExecutarQuery(vQuery);
        }

        /// <summary>
        /// The four values line up with the first four columns of #PARCRECOMPRA, and the error
        /// columns are not sent.
        /// </summary>
        public void GravarLinhaPARCRECOMPRA(int pNumeroLinha, string pNumeroCessao, string pNumeroContrato, int pNumeroParcela)
        {
            object[] vParametros = new object[] { pNumeroLinha, pNumeroCessao, pNumeroContrato, pNumeroParcela };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_GRAVAR_LINHA_PARCRECOMPRA, ref vParametros);
        }

        /// <summary>
        /// Passes back the integer returned by ExecutarRequisicao unchanged, and only the file ID
        /// is sent.
        /// </summary>
        public int LancarCessao(int pIDArquivo)
        {
            object[] vParametros = { pIDArquivo };
            return AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_LANCAR, ref vParametros);
        }

        /// <summary>
        /// Works like LancarCessao but also sends the launch date, and returns the execution result
        /// unchanged.
        /// </summary>
        public int LancarRecompra(int pIDArquivo, DateTime pDataLancamento)
        {
            object[] vParametros = { pIDArquivo, pDataLancamento };
            return AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CESSAO_RECOMPRAR, ref vParametros);
        }

        #endregion LANÇAMENTO CESSÃO/RECOMPRA

        #region CONSULTAR OPERAÇÕES PARA LANÇAMENTO CESSÃO/RECOMPRA

        public DataSet ConsultarResumoOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
        {
            // Each code is followed by a semicolon, so [10, 20] becomes "10;20;" and an empty list
            // becomes an empty string. A null list makes the foreach throw before any procedure
            // runs.
            StringBuilder lSBCodigoEmpregador = new StringBuilder();
            foreach (int item in pCodigoEmpregador)
            {
                lSBCodigoEmpregador.Append(Convert.ToString(item) + ";");
            }

            StringBuilder lSBCodigoPromotora = new StringBuilder();
            foreach (int item in pCodigoPromotora)
            {
                lSBCodigoPromotora.Append(Convert.ToString(item) + ";");
            }
            // Order: cession number, cession date, employer string, promoter string, base date.
            object[] vParametros = new object[] { pNumeroCessao, pDataCessao, lSBCodigoEmpregador.ToString(), lSBCodigoPromotora.ToString(), pDataBase };

            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_CONSULTAR_OPERACOES_RESUMO, ref vParametros);
        }

        /// <summary>
        /// Takes the same arguments and uses the same semicolon flattening as the summary query,
        /// and only the procedure called differs.
        /// </summary>
        public DataSet ConsultarOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
        {
            StringBuilder lSBCodigoEmpregador = new StringBuilder();
            foreach (int item in pCodigoEmpregador)
            {
                lSBCodigoEmpregador.Append(Convert.ToString(item) + ";");
            }

            StringBuilder lSBCodigoPromotora = new StringBuilder();
            foreach (int item in pCodigoPromotora)
            {
                lSBCodigoPromotora.Append(Convert.ToString(item) + ";");
            }
            object[] vParametros = new object[] { pNumeroCessao, pDataCessao, lSBCodigoEmpregador.ToString(), lSBCodigoPromotora.ToString(), pDataBase };

            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_CONSULTAR_OPERACOES_LANCAMENTO, ref vParametros);
        }

        /// <summary>
        /// No list flattening here, because a single proposal number and a single operation number
        /// are passed with the cession number and date.
        /// </summary>
        public DataSet ConsultarPropostaLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, int pNumeroProposta, string pNumeroOperacao)
        {
            object[] vParametros = new object[] { pNumeroCessao, pDataCessao, pNumeroProposta, pNumeroOperacao };

            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_CONSULTAR_PROPOSTA_LANCAMENTO, ref vParametros);
        }

        #endregion CONSULTAR OPERAÇÕES PARA LANÇAMENTO CESSÃO/RECOMPRA

        #region CONSULTAR CONTRATOS E PARCELAS CEDIDAS POR EMPREGADOR/PROMOTORA

        /// <summary>
        /// Employer codes are flattened as in the launch queries, but the promoter is a single int
        /// and is sent as it is.
        /// </summary>
        public DataSet ConsultarContratosCedidos(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
        {
            StringBuilder lSBCodigoEmpregador = new StringBuilder();
            foreach (int item in pCodigoEmpregador)
            {
                lSBCodigoEmpregador.Append(Convert.ToString(item) + ";");
            }
            object[] vParametros = new object[] { pNumeroCessao, lSBCodigoEmpregador.ToString(), pCodigoPromotora, pDataBase };

            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_CONTRATOS_CEDIDOS, ref vParametros);
        }

        /// <summary>
        /// Uses the same four parameters and flattening as ConsultarContratosCedidos, sent to the
        /// installments procedure.
        /// </summary>
        public DataSet ConsultarParcelasCedidas(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
        {
            StringBuilder lSBCodigoEmpregador = new StringBuilder();
            foreach (int item in pCodigoEmpregador)
            {
                lSBCodigoEmpregador.Append(Convert.ToString(item) + ";");
            }
            object[] vParametros = new object[] { pNumeroCessao, lSBCodigoEmpregador.ToString(), pCodigoPromotora, pDataBase };

            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_PARCELAS_CEDIDAS, ref vParametros);
        }

        #endregion CONSULTAR CONTRATOS E PARCELAS CEDIDAS POR EMPREGADOR/PROMOTORA

        #region "CONSULTAR OPERAÇÃO"

        /// <summary>
        /// Returns an empty collection, not null, when no rows come back. It assumes the procedure
        /// returns at least one result table.
        /// </summary>
        public CessaoOperacoes ConsultarCessaoOperacao(string pNumeroOperacao)
        {
            CessaoOperacoes vCessaoOperacoes = new CessaoOperacoes();
            object[] vParametros = { pNumeroOperacao };

            foreach (DataRow dr in AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_OPERACAO_CONSULTAR, ref vParametros).Tables[0].Rows)
            {
                vCessaoOperacoes.Add(PreencherDataSetCessaoOperacao(dr));
            }
            return vCessaoOperacoes;
        }

        /// <summary>
        /// Filters by cession, operation and sequence number, and returns an empty collection when
        /// nothing matches.
        /// </summary>
        public CessaoParcelas ConsultarCessaoParcelas(string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial)
        {
            CessaoParcelas vCessaoParcelas = new CessaoParcelas();

            object[] vParametros = { pNumeroCessao, pNumeroOperacao, pNumeroSequencial };

            foreach (DataRow dr in AcessoTabelasIXTEREN.ObterRegistros(PROC_CESSAO_PARCELAS_CONSULTAR, ref vParametros).Tables[0].Rows)
            {
                vCessaoParcelas.Add(PreencherDataSetCessaoParcelas(dr));
            }

            return vCessaoParcelas;
        }

        /// <summary>
        /// Every column is read with Convert and no presence check, so a missing column raises and
        /// a database null in a numeric or date column throws. CodigoFidc comes from a CS-prefixed
        /// column while the rest use the CO prefix, so the procedure must return it alongside the
        /// operation columns.
        /// </summary>
        private CessaoOperacao PreencherDataSetCessaoOperacao(DataRow dr)
        {
            return new CessaoOperacao
            {
                NumeroCessao = Convert.ToString(dr["CONRCESS"]),
                NumeroContrato = Convert.ToString(dr["CONROPER"]),
                Sequencial = Convert.ToInt32(dr["CONRSEQ"]),
                ValorCedido = Convert.ToDouble(dr["COVLRCED"]),
                DataCessao = Convert.ToDateTime(dr["CODTVAL"]),
                DataRecompra = Convert.ToDateTime(dr["CODTMOV"]),
                QtdParcelasCedidas = Convert.ToInt32(dr["COQTDPARCCED"]),
                CodigoFidc = Convert.ToInt32(dr["CSCODFIDC"])
            };
        }

        /// <summary>
        /// Mixes CP-prefixed installment columns with OPOPERCONS and VALOR_PARCELA, and the
        /// procedure must return all of them. As in the operation mapper, a null in a numeric or
        /// date column makes Convert throw.
        /// </summary>
        private CessaoParcela PreencherDataSetCessaoParcelas(DataRow dr)
        {
            return new CessaoParcela
            {
                NumeroCessao = Convert.ToString(dr["CPNRCESS"]),
                NumeroContrato = Convert.ToString(dr["CPNROPER"]),
                NumeroOperacaoConsignada = Convert.ToString(dr["OPOPERCONS"]),
                Sequencial = Convert.ToInt32(dr["CPNRSEQ"]),
                NumeroParcela = Convert.ToInt32(dr["CPNRPARC"]),
                ValorCedido = Convert.ToDouble(dr["CPVLRCED"]),
                ValorParcela = Convert.ToDouble(dr["VALOR_PARCELA"]),
                DataCessao = Convert.ToDateTime(dr["CPDTVAL"]),
                DataRecompra = Convert.ToDateTime(dr["CPDTMOV"]),
                DataVencimentoParcela = Convert.ToDateTime(dr["CPDTVCTO"])
            };
        }

        #endregion

    }
}
