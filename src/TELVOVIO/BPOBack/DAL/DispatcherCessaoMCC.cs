/*
 * Records and queries MCC assignment operations and their settlements through stored procedures.
 * Both insert methods stamp DateTime.Now and convert the status enum with
 * TiposBack.ConverterStatusProcessamento before sending. The two status updates send operation
 * number, converted status, unique id, message and current time, in that order. The two queries
 * hand the raw DataSet back to the caller.
 */
using TELVOVIO.BPOBack.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherCessaoMCC : DispatcherBaseJD
  {
    private const string PROC_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA = "JD_SP_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA";
    private const string PROC_CESSAO_MCC_CONSULTAR_OPERACAO_LIQUIDACAO = "JD_SP_CESSAO_MCC_OPERACAO_LIQUIDACAO";
    private const string PROC_CESSAO_MCC_INCLUIR = "JD_SP_CESSAO_MCC_INCLUIR";
    private const string PROC_CESSAO_MCC_ATUALIZAR_STATUS = "JD_SP_CESSAO_MCC_ATUALIZAR_STATUS";
    private const string PROC_CESSAO_MCC_LIQUIDACAO_INCLUIR = "JD_SP_CESSAO_MCC_LIQUIDACAO_INCLUIR";
    private const string PROC_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS = "JD_SP_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS";

    public DispatcherCessaoMCC() : base() { }

    /// <summary>
    /// Returns the DataSet exactly as AcessoTabelasJD gives it; reading its tables is left to the
    /// caller.
    /// </summary>
    public DataSet ConsultarOperacoesRemessaMCC(string pNumeroCessao, int pIDServico)
    {
      object[] parametros = { pNumeroCessao, pIDServico };

      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_MCC_CONSULTAR_OPERACOES_REMESSA, ref parametros);
    }

    /// <summary>
    /// Both dates are sent as given, with no check that the start precedes the end.
    /// </summary>
    public DataSet ConsultarOperacaoLiquidacaoMCC(DateTime pDataInicial, DateTime pDataFinal)
    {
      object[] parametros = { pDataInicial, pDataFinal };

      return AcessoTabelasJD.ObterRegistros(PROC_CESSAO_MCC_CONSULTAR_OPERACAO_LIQUIDACAO, ref parametros);
    }

    /// <summary>
    /// The timestamp is taken at call time and sits between the sequence number and the status;
    /// array positions must follow the procedure's parameter order.
    /// </summary>
    public void IncluirOperacaoCessaoMCC(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroSequencial, TiposBack.StatusProcessamento pStatusProcessamento,
      string pIDUnico, string pMensagem)
    {
      object[] parametros = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), 
        pIDUnico, pMensagem };

      AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_MCC_INCLUIR, ref parametros);
    }

    public void AtualizarStatusCessaoMCC(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
    {
      // Argument order here differs from the insert only in the timestamp, which comes last here
      // (the insert puts it before the status).
      object[] parametros = { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now};

      AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_MCC_ATUALIZAR_STATUS, ref parametros);
    }

    /// <summary>
    /// Same layout as IncluirOperacaoCessaoMCC, with the installment and control numbers placed
    /// after the operation number.
    /// </summary>
    public void IncluirLiquidacaoCessaoMCC(int pIdServico, string pNumeroCessao, string pNumeroOperacao, int pNumeroParcela, int pNumeroControle, int pNumeroSequencial, 
      TiposBack.StatusProcessamento pStatusProcessamento, string pIDUnico, string pMensagem)
    {
      object[] parametros = { pIdServico, pNumeroCessao, pNumeroOperacao, pNumeroParcela, pNumeroControle, pNumeroSequencial, DateTime.Now, TiposBack.ConverterStatusProcessamento(pStatusProcessamento),
        pIDUnico, pMensagem };

      AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_MCC_LIQUIDACAO_INCLUIR, ref parametros);
    }

    /// <summary>
    /// Same array shape as AtualizarStatusCessaoMCC, sent to the settlement status procedure
    /// instead.
    /// </summary>
    public void AtualizarStatusLiquidacaoCessaoMCC(string pNumeroOperacao, string pIDUnico, TiposBack.StatusProcessamento pStatusProcessamento, string pMensagem)
    {
      object[] parametros = { pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pIDUnico, pMensagem, DateTime.Now };

      AcessoTabelasJD.ExecutarRequisicao(PROC_CESSAO_MCC_LIQUIDACAO_ATUALIZAR_STATUS, ref parametros);
    }
  }
}
