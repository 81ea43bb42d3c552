/*
 * Cancels a movement on an installment by calling one procedure and reading the error code from
 * its first result row.
 */
using System;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherCancelamentoMovimentacao : DispatcherBaseJD
  {
    public DispatcherCancelamentoMovimentacao() : base() { }

    private const string PROC_EXMOV_CANCELARMOVIMENTACAO = "JD_SP_EXMOV_CancelarMovimentacao_V6";

    /// <summary>
    /// Throws in two cases: the procedure returns no DataSet, table or row, or the first row's
    /// TMCODERRO is positive, in which case TMDESCERRO is appended. For example, code 2 on
    /// installment 7 throws "Erro no Cancelamento de Movimentação da parcela 7. " followed by the
    /// description; a zero or negative code returns normally.
    /// </summary>
    public void CancelarMovimentacao(string pNumeroContrato, int pNumeroParcela, int pControle, int pNumeroBoleto,
      string pMotivo, int pCodigoUsuario, bool pFechamentoContabil)
    {
      // Today's date without its time part goes second to last, followed by the "S"/"N" flag.
      object[] parametros = { pNumeroContrato, pNumeroParcela, pControle, pNumeroBoleto, pMotivo, pCodigoUsuario,
        DateTime.Now.Date, pFechamentoContabil ? "S" : "N" };
      DataSet cancelarMovimentacao = AcessoTabelasJD.ObterRegistros(PROC_EXMOV_CANCELARMOVIMENTACAO, ref parametros);

      if (cancelarMovimentacao != null && cancelarMovimentacao.Tables.Count > 0 &&
          cancelarMovimentacao.Tables[0].Rows.Count > 0)
      {
        int tmCodigoErro = Convert.ToInt32(cancelarMovimentacao.Tables[0].Rows[0]["TMCODERRO"]);
        string tmDescricaoErro = Convert.ToString(cancelarMovimentacao.Tables[0].Rows[0]["TMDESCERRO"]);
        if (tmCodigoErro > 0)
          throw new Exception(string.Format("Erro no Cancelamento de Movimentação da parcela {0}. {1}", Convert.ToString(pNumeroParcela),
            tmDescricaoErro));
      }
      else
        throw new Exception(string.Format("Erro no Cancelamento de Movimentação da parcela {0}.", Convert.ToString(pNumeroParcela)));
    }

  }
}
