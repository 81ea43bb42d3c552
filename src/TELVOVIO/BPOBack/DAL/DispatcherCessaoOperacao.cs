/*
 * Handles assignment and repurchase of contract installments. It creates two session temporary
 * tables, sends file lines one per call to the line procedures, launches assignment or repurchase
 * for a file id, and runs queries for summaries, launch candidates, assigned contracts and
 * assigned installments. #PARCCESSAO and #PARCRECOMPRA are local temporary tables, so they exist
 * only for the session that created them. List filters are sent as one semicolon-terminated
 * string. Two lookups map rows into CessaoOperacoes and CessaoParcelas collections.
 */
using TELVOVIO.BPOBack.DML;
using System;
using System.Collections.Generic;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherCessaoOperacao : DispatcherBaseJD
  {
    private const string PROC_CESSAO_OPERACAO_CONSULTAR = "JD_SP_CESSAO_OPERACAO_CONSULTAR";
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

    public DispatcherCessaoOperacao() : base() { }

    /// <summary>
    /// Drops any earlier #PARCCESSAO on this session and recreates it empty; no index is created,
    /// so duplicate lines are not rejected by the table.
    /// </summary>
    public void CriarTabelaTemporariaCessaoLancamento()
    {
      string query = "IF OBJECT_ID('tempdb..#PARCCESSAO') IS NOT NULL DROP TABLE #PARCCESSAO\r\n"
                   + "                CREATE TABLE #PARCCESSAO ( PCNRLINHA INT, PCNRCESS VARCHAR(20), PCDTCESS SMALLDATETIME, PCNROPER VARCHAR(15), PCNRPARC INT, PCVLRCED FLOAT, PCCODERRO INT, PCDSCERRO VARCHAR(300)) ";
      AcessoTabelasJD.ExecutarQuery(query);
    }

    /// <summary>
    /// One call per line; the array follows the method's parameter order and the integer result is
    /// not checked.
    /// </summary>
    public void GravarLinhaPARCCESSAO(int pNumeroLinha, string pNumeroCessao, DateTime pDataCessao, string pNumeroContrato, int pNumeroParcela,
      double pValorCedido)
    {
      object[] parametros = { pNumeroLinha, pNumeroCessao, pDataCessao, pNumeroContrato, pNumeroParcela, pValorCedido};
      AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_GRAVAR_LINHA_PARCCESSAO, ref parametros);
    }

    /// <summary>
    /// Recreates #PARCRECOMPRA the same way; unlike #PARCCESSAO it has no date or value column.
    /// </summary>
    public void CriarTabelaTemporariaCessaoRecompra()
    {
      string query = "IF OBJECT_ID('tempdb..#PARCRECOMPRA') IS NOT NULL DROP TABLE #PARCRECOMPRA\r\n"
                   + "                CREATE TABLE #PARCRECOMPRA ( PRNRLINHA INT, PRNRCESS VARCHAR(20), PRNROPER VARCHAR(15), PRNRPARC INT, PRCODERRO INT, PRDSCERRO VARCHAR(300)) ";
      AcessoTabelasJD.ExecutarQuery(query);
    }

    /// <summary>
    /// Sends only the line number, assignment, contract and installment; the integer result is not
    /// checked.
    /// </summary>
    public void GravarLinhaPARCRECOMPRA(int pNumeroLinha, string pNumeroCessao, string pNumeroContrato, int pNumeroParcela)
    {
      object[] parametros = { pNumeroLinha, pNumeroCessao, pNumeroContrato, pNumeroParcela };      
      AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_GRAVAR_LINHA_PARCRECOMPRA, ref parametros);
    }

    /// <summary>
    /// Returns the launch procedure's integer result unchanged; this class gives it no meaning of
    /// its own.
    /// </summary>
    public int LancarCessao(int pIDArquivo)
    {
      object[] parametros = { pIDArquivo };
      return AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_LANCAR, ref parametros);
    }

    /// <summary>
    /// Like LancarCessao, but also sends the launch date after the file id.
    /// </summary>
    public int LancarRecompra(int pIDArquivo, DateTime pDataLancamento)
    {
      object[] parametros = { pIDArquivo, pDataLancamento};
      return AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_RECOMPRAR, ref parametros);
    }

    /// <summary>
    /// Joins each list into one string with a semicolon after every code: [12, 7] becomes "12;7;",
    /// an empty list becomes an empty string, and a null list throws in the foreach. The two
    /// strings go in the third and fourth positions.
    /// </summary>
    public DataSet ConsultarResumoOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
    {
      string codigosEmpregador = string.Empty;
      foreach (int empregador in pCodigoEmpregador)
      {
        codigosEmpregador += Convert.ToString(empregador) + ";";
      }

      string codigosPromotora = string.Empty;
      foreach (int promotora in pCodigoPromotora)
      {
        codigosPromotora += Convert.ToString(promotora) + ";";
      }

      object[] parametros = { pNumeroCessao, pDataCessao, codigosEmpregador, codigosPromotora, pDataBase };      
      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_CONSULTAR_OPERACOES_RESUMO, ref parametros);
    }

    /// <summary>
    /// Builds the same two strings and parameter array as ConsultarResumoOperacoesLancamentoCessao
    /// and differs only in the procedure, so a change to the list format should be made in both.
    /// </summary>
    public DataSet ConsultarOperacoesLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, List<int> pCodigoEmpregador, List<int> pCodigoPromotora, DateTime pDataBase)
    {
      string codigosEmpregador = string.Empty;
      foreach (int empregador in pCodigoEmpregador)
      {
        codigosEmpregador += Convert.ToString(empregador) + ";";
      }

      string codigosPromotora = string.Empty;
      foreach (int promotora in pCodigoPromotora)
      {
        codigosPromotora += Convert.ToString(promotora) + ";";
      }

      object[] parametros = { pNumeroCessao, pDataCessao, codigosEmpregador, codigosPromotora, pDataBase };
      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_CONSULTAR_OPERACOES_LANCAMENTO, ref parametros);      
    }

    /// <summary>
    /// Filters by a single proposal number and operation instead of employer and promoter lists.
    /// </summary>
    public DataSet ConsultarPropostaLancamentoCessao(string pNumeroCessao, DateTime pDataCessao, int pNumeroProposta, string pNumeroOperacao)
    {
      object[] parametros = { pNumeroCessao, pDataCessao, pNumeroProposta, pNumeroOperacao };
      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_CONSULTAR_PROPOSTA_LANCAMENTO, ref parametros);
    }

    /// <summary>
    /// The promoter is a single int here, not a list; only the employer codes are joined, with the
    /// same trailing-semicolon format.
    /// </summary>
    public DataSet ConsultarContratosCedidos(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
    {
      string codigosEmpregador = string.Empty;
      foreach (int empregador in pCodigoEmpregador)
      {
        codigosEmpregador += Convert.ToString(empregador) + ";";
      }

      object[] parametros = { pNumeroCessao, codigosEmpregador, pCodigoPromotora, pDataBase };
      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_CONTRATOS_CEDIDOS, ref parametros);
    }

    /// <summary>
    /// Same parameters and encoding as ConsultarContratosCedidos, sent to the installment-level
    /// procedure.
    /// </summary>
    public DataSet ConsultarParcelasCedidas(string pNumeroCessao, List<int> pCodigoEmpregador, int pCodigoPromotora, DateTime pDataBase)
    {
      string codigosEmpregador = string.Empty;
      foreach (int empregador in pCodigoEmpregador)
      {
        codigosEmpregador += Convert.ToString(empregador) + ";";
      }

      object[] parametros = { pNumeroCessao, codigosEmpregador, pCodigoPromotora, pDataBase };
      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_PARCELAS_CEDIDAS, ref parametros);
    }    

    /// <summary>
    /// Expects the returned DataSet to hold at least one table; zero rows give an empty collection,
    /// and each row is mapped by PreencherDataSetCessaoOperacao.
    /// </summary>
    public CessaoOperacoes ConsultarCessaoOperacao(string pNumeroOperacao)
    {
      CessaoOperacoes retorno = new CessaoOperacoes();

      object[] parametros = { pNumeroOperacao };
      DataSet dataSet = AcessoTabelasJD.ObterRegistros(PROC_CESSAO_OPERACAO_CONSULTAR, ref parametros);
      foreach(DataRow linha in dataSet.Tables[0].Rows)
      {
        retorno.Add(PreencherDataSetCessaoOperacao(linha));
      }

      return retorno;
    }

    /// <summary>
    /// Filters by assignment, operation and sequence number and maps every row of the first table
    /// through PreencherDataSetCessaoParcelas; zero rows give an empty CessaoParcelas.
    /// </summary>
    public CessaoParcelas ConsultarCessaoParcelas(string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial)
    {
      CessaoParcelas retorno = new CessaoParcelas();

      object[] parametros = { pNumeroCessao, pNumeroOperacao, pNumeroSequencial};
      DataSet dataSet = AcessoTabelasJD.ObterRegistros(PROC_CESSAO_PARCELAS_CONSULTAR, ref parametros);
      foreach (DataRow linha in dataSet.Tables[0].Rows)
      {
        retorno.Add(PreencherDataSetCessaoParcelas(linha));
      }

      return retorno;
    }


    /// <summary>
    /// Maps a CO-prefixed row; DataCessao is read from CODTVAL and DataRecompra from CODTMOV, so
    /// column names do not mirror property names.
    /// </summary>
    private CessaoOperacao PreencherDataSetCessaoOperacao(DataRow dr)
    {
      return new CessaoOperacao()
      {
        NumeroCessao = Convert.ToString(dr["CONRCESS"]),
        NumeroContrato = Convert.ToString(dr["CONROPER"]),
        Sequencial = Convert.ToInt32(dr["CONRSEQ"]),
        ValorCedido = Convert.ToDouble(dr["COVLRCED"]),
        DataCessao = Convert.ToDateTime(dr["CODTVAL"]),
        DataRecompra = Convert.ToDateTime(dr["CODTMOV"]),
        QtdParcelasCedidas = Convert.ToInt32(dr["COQTDPARCCED"])
      };
    }

    /// <summary>
    /// Mixes CP-prefixed columns with OPOPERCONS and VALOR_PARCELA, so the procedure's result must
    /// contain all of these columns or the DataRow indexer throws.
    /// </summary>
    private CessaoParcela PreencherDataSetCessaoParcelas(DataRow dr)
    {
      return new CessaoParcela()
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
  }
}
