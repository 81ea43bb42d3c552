/*
 * Wraps the stored procedures that write off installments: single-installment write-off, batch
 * write-off, employer write-off for a file, file finalization and batch logging. Each public
 * method packs its arguments into a positional object array in the order its procedure expects and
 * hands it to AcessoTabelasJD. CriarTabelaTemporariaPARCBXA builds a local temporary table, which
 * exists only for the database session that created it, so any later call meant to use it must run
 * on that same session. Only BaixarParcela looks at the procedure's result, turning a positive
 * code into an exception whose text comes from DescricaoErroBaixa.
 */
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DML.Exceptions;
using System;

namespace TELVOVIO.BPOBack.DAL
{
  internal class DispatcherBaixa : DispatcherBaseJD
  {
    /// <summary>
    /// Names of the procedures this class calls; each array built below is matched by position to
    /// the parameter list of one of these, so a rename here must keep that layout.
    /// </summary>
    private const string PROC_BAIXA_PARCELA = "JD_SP_BAIXA_BaixaParcela_V9";
    private const string PROC_BAIXA_EMPREGADOR = "JD_SP_BAIXA_BaixaEmpregador_V8";
    private const string PROC_BAIXA_GravaParcBxa = "JD_SP_BAIXA_GravaParcelaBaixa_V2";
    private const string PROC_BAIXA_ExecutaBaixa = "JD_SP_BAIXA_ExecutaBaixa_V8";
    private const string PROC_BAIXA_FinalizarArquivo = "JD_SP_BAIXA_FinalizarArquivo";
    private const string PROC_BAIXA_GravaLogBxaLote = "JD_SP_BAIXA_GravaLogBaixaLote";

    public DispatcherBaixa() : base() { }

    /// <summary>
    /// Sends one line to the procedure. The array order is not the method's parameter order: the
    /// paid value goes before the financial history code and the line number goes last. The enum is
    /// turned into its stored value by TiposBack.ConverterTipoMovimentoBaixa, and the integer
    /// result is not checked.
    /// </summary>
    public void GravaTempPARCBXA(int pNumeroLinha, string pNumeroOperacao, int pNumeroParcela, DateTime pDataMovimento, TiposBack.TipoMovimentoBaixa pTipoMovimentoBaixa, int pHistoricoFinanceiro, double pValorPago) 
    { 
        object[] parametros = { pNumeroOperacao, pNumeroParcela, pDataMovimento, TiposBack.ConverterTipoMovimentoBaixa(pTipoMovimentoBaixa), pValorPago, pHistoricoFinanceiro, pNumeroLinha }; 
        AcessoTabelasJD.ExecutarRequisicao(PROC_BAIXA_GravaParcBxa, ref parametros); 
    } 

    /// <summary>
    /// Same layout as GravaTempPARCBXA, with the file id placed just before the line number; the
    /// integer result is not checked.
    /// </summary>
    public void GravaLogBaixaLote(string pNumeroOperacao, int pNumeroParcela, DateTime pDataMovimento, TiposBack.TipoMovimentoBaixa pTipoMovimentoBaixa, int pHistoricoFinanceiro, double pValorMovimento, int pIdArquivo, int pNumeroLinha) { 
        object[] parametros = { pNumeroOperacao, pNumeroParcela, pDataMovimento, TiposBack.ConverterTipoMovimentoBaixa(pTipoMovimentoBaixa), pValorMovimento, pHistoricoFinanceiro, pIdArquivo, pNumeroLinha }; 
        AcessoTabelasJD.ExecutarRequisicao(PROC_BAIXA_GravaLogBxaLote, ref parametros); 
    } 

    /// <summary>
    /// Writes off one installment and reports failure only through the procedure's integer result,
    /// which it turns into an EBackOfficeBaseException.
    /// </summary>
    public void BaixarParcela(string pNumeroContrato, int pNumeroParcela, double pValorPago, DateTime pDataMovimento,
      TiposBack.TipoMovimentoBaixa pTipoMovimentoBaixa, int pHistoricoFinanceiro, int pCodigoUsuario, bool pFechamentoContabil) { 

        // Position eight is a fixed 0 and position nine is today's date with the time removed by
        // .Date; the bool becomes "S" or "N".
        object[] parametros = { pNumeroContrato, pNumeroParcela, pValorPago, pDataMovimento, TiposBack.ConverterTipoMovimentoBaixa(pTipoMovimentoBaixa), pHistoricoFinanceiro, pCodigoUsuario, 0, DateTime.Now.Date, pFechamentoContabil ? "S" : "N" }; 
        int resultado = AcessoTabelasJD.ExecutarRequisicao(PROC_BAIXA_PARCELA, ref parametros); 

        // Only a positive result counts as an error; zero or a negative value returns normally.
        // For example, result 3 on installment 5 throws with text built from "5" and the message
        // mapped for code 3.
        if (resultado > 0)
            throw new EBackOfficeBaseException("Erro na baixa da parcela {0}. {1}", pNumeroParcela.ToString(), DescricaoErroBaixa(resultado));
    }
    
    #region "Funcoes Privadas"
    /// <summary>
    /// Maps a procedure error code to a Portuguese message through a chain of comparisons. Only the
    /// listed codes have their own text; any other code, such as 4, yields the formatted "Erro 4
    /// não identificado!".
    /// </summary>
    private string DescricaoErroBaixa(int pCodigoErro) 
    { 
        string retorno = string.Empty; 
        if (pCodigoErro == 1)
            retorno = "Parcela não pode ser calculada!";
        else if (pCodigoErro == 2)
            retorno = "Valor do Pagamento é inferior ao Saldo Devedor da Parcela!";
        else if (pCodigoErro == 3)
            retorno = "Parcela está liquidada!";
        else if (pCodigoErro == 6)
            retorno = "Valor do Pagamento não pode ser zero para pagamentos parciais!";
        else if (pCodigoErro == 7)
            retorno = "Histórico Financeiro inválido!";
        else if (pCodigoErro == 9)
            retorno = "Data do Movimento não pode ser maior que a data do sistema!";
        else if (pCodigoErro == 10)
            retorno = "Data do Movimento deve ser superior a data do último fechamento!";
        else if (pCodigoErro == 11)
            retorno = "Parcela não localizada!";
        else if (pCodigoErro == 12)
            retorno = "Data do Movimento deve ser maior que a Data Base do Contrato!";
        else if (pCodigoErro == 13)
            retorno = "Data do Movimento não pode ser anterior a data do último lançamento!";
        else if (pCodigoErro == 16)
            retorno = "Valor da Baixa é superior ao máximo permitido!";
        else if (pCodigoErro == 17)
            retorno = "Data do Movimento diferente da data de referência de cálculo!";
        else if (pCodigoErro == 28)
            retorno = "Não é permitido Movimento em dia não útil!";
        else if (pCodigoErro == 31)
            retorno = "Número do Contrato não localizado!";
        else if (pCodigoErro == 32)
            retorno = "Cliente do Contrato não localizado!";
        else
            retorno = string.Format("Erro {0} não identificado!", pCodigoErro);
        return retorno;
    }
    #endregion

    /// <summary>
    /// Drops #PARCELA_BXA if it already exists in tempdb and then recreates it, so a second call on
    /// the same session starts with an empty table instead of failing. The unique index on
    /// PBNROPER, PBNRPARC and PBCNTRL rejects a second row with the same three values; the other
    /// index is on PBSITPARC.
    /// </summary>
    public void CriarTabelaTemporariaPARCBXA() 
    {
      string query = "If Object_Id( 'tempdb..#PARCELA_BXA') IS NOT NULL DROP TABLE #PARCELA_BXA\r\n\r\n"
                   + "                Create Table #PARCELA_BXA (PBNROPER Varchar(15) Not Null, PBNRPARC INT Not Null, PBCNTRL INT Not Null, PBDTMOV SmallDateTime Not Null, PBTPMOV Int Not Null, PBVLRPAGO Float Not Null, PBCODHFIN INT Not Null, PBCODREC Varchar(5) Not Null,\r\n"
                   + "                                        PBCODACOB Varchar(3) Null, PBNRLNH Integer Not Null,PBCODMOV Varchar(2) Not Null, PBSLDGDT Float Not Null, PBSLDGRAP Float Not Null, PBSITPARC Tinyint Not Null, PBCODERRO Integer Not Null, PBDTVCTO SmallDateTime Null, \r\n"
                   + "                                        PBQTPGSAC Tinyint Null, PBUSUARIO Int Null, PBTPMORA Varchar(1) Null, PBCODMDMR Varchar(2) Null, PBTXJRMR Float Null, PBTXJRMRSC Varchar(1) Null, PBTXJRAP Float Null, PBDTPAG SmallDateTime Null, PBDSCRAP Float Null, PBDIFMAX Float Null)\r\n\r\n"
                   + "                Create Unique Index #PARCELA_BXA_IN1 On #PARCELA_BXA( PBNROPER, PBNRPARC, PBCNTRL)\r\n  \r\n"
                   + "                Create Index #PARCELA_BXA_IN2 On #PARCELA_BXA( PBSITPARC )";

      AcessoTabelasJD.ExecutarQuery(query);
    }

    /// <summary>
    /// Only the user, movement date and accounting-close flag come from the caller; every other
    /// element is a fixed literal whose position must match the procedure. The result is not
    /// checked.
    /// </summary>
    public void BaixarParcelasLote(int pCodigoUsuario, DateTime pDataMovimento, bool pFechamentoContabil) 
    {
      object[] parametros = { pCodigoUsuario, pDataMovimento, 1, "V", 3.0, 15, "040", 9999.0, 0, "", "O", "N", 0.0, 0, pFechamentoContabil ? "S" : "N" }; 

      AcessoTabelasJD.ExecutarRequisicao(PROC_BAIXA_ExecutaBaixa, ref parametros); 
    }

    /// <summary>
    /// Sends only the file id; the result is not checked.
    /// </summary>
    public void FinalizarProcessamentoArquivo(int pIDArquivo) 
    { 
        object[] parametros = { pIDArquivo }; 

        AcessoTabelasJD.ExecutarRequisicao(PROC_BAIXA_FinalizarArquivo, ref parametros); 
    }

    /// <summary>
    /// Sends the file id, movement date, user and boleto number, then the current date and time
    /// (with the time part, unlike BaixarParcela) and the "S"/"N" flag.
    /// </summary>
    public void BaixaParcelasEmpregador(int pIDArquivo, DateTime pDataMovimento, int pCodigoUsuario, int pNumeroBoleto, bool pFechamentoContabil) { 
        object[] parametros = { pIDArquivo, pDataMovimento, pCodigoUsuario, pNumeroBoleto, DateTime.Now, pFechamentoContabil ? "S" : "N" }; 
        
        AcessoTabelasJD.ExecutarRequisicao(PROC_BAIXA_EMPREGADOR, ref parametros); 
    } 
  }
}
