/*
 * Settles instalments through stored procedures, either one at a time or in a batch. BaixarParcela
 * handles single instalments and turns the procedure's numeric return code into an exception with
 * a readable description. The batch path uses the #PARCELA_BXA temporary table built by
 * CriarTabelaTemporariaPARCBXA with a raw SQL script; per its summary, BaixarParcelasLote settles
 * the rows held there, and FinalizarProcessamentoArquivo then closes the file. GravaTempPARCBXA
 * and GravaLogBaixaLote send per-line records tagged with the line number. All values travel as
 * positional object arrays, and boolean options are sent as "S" or "N".
 */
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using System;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.DAL
{
    class DispatcherBaixa : DispatcherBaseJD
    {
        #region Stored Procedures

        private const string PROC_BAIXA_PARCELA = "JD_SP_BAIXA_BaixaParcela_V20";

        private const string PROC_BAIXA_EMPREGADOR = "JD_SP_BAIXA_BaixaEmpregador_V16";

        private const string PROC_BAIXA_GravaParcBxa = "JD_SP_BAIXA_GravaParcelaBaixa_V5";

        private const string PROC_BAIXA_ExecutaBaixa = "JD_SP_BAIXA_ExecutaBaixa_V13";

        private const string PROC_BAIXA_FinalizarArquivo = "JD_SP_BAIXA_FinalizarArquivo";

        private const string PROC_BAIXA_GravaLogBxaLote = "JD_SP_BAIXA_GravaLogBaixaLote";

        #endregion

        public void GravaTempPARCBXA(int pNumeroLinha, string pNumeroOperacao, int pNumeroParcela, DateTime pDataMovimento, TipoMovimentoBaixa pTipoMovimentoBaixa, int pHistoricoFinanceiro, double pValorPago)
        {
            // The array order differs from the signature: the line number goes last and the paid
            // value comes before the financial history code. The procedure receives them by
            // position.
            object[] parametros = new object[]
            {
                pNumeroOperacao,
                pNumeroParcela,
                pDataMovimento,
                ConverterTipoMovimentoBaixa(pTipoMovimentoBaixa),
                pValorPago,
                pHistoricoFinanceiro,
                pNumeroLinha
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BAIXA_GravaParcBxa, ref parametros);
        }

        public void GravaLogBaixaLote(string pNumeroOperacao, int pNumeroParcela, DateTime pDataMovimento, TipoMovimentoBaixa pTipoMovimentoBaixa, int pHistoricoFinanceiro, double pValorMovimento, int pIdArquivo, int pNumeroLinha)
        {
            // Uses the same value layout as GravaTempPARCBXA, with the file id inserted before the
            // line number so that each log entry can be tied back to its file and line.
            object[] parametros = new object[]
            {
                pNumeroOperacao,
                pNumeroParcela,
                pDataMovimento,
                ConverterTipoMovimentoBaixa(pTipoMovimentoBaixa),
                pValorMovimento,
                pHistoricoFinanceiro,
                pIdArquivo,
                pNumeroLinha
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BAIXA_GravaLogBxaLote, ref parametros);
        }

        /// <summary>
        /// Executa a baixa de uma única parcela informada.
        /// </summary>
        /// <param name="pNumeroContrato"></param>
        /// <param name="pNumeroParcela"></param>
        /// <param name="pValorPago"></param>
        /// <param name="pDataMovimento"></param>
        /// <param name="pTipoMovimentoBaixa"></param>
        /// <param name="pHistoricoFinanceiro"></param>
        /// <param name="pCodigoUsuario"></param>
        /// <param name="pFechamentoContabil"></param>
        public void BaixarParcela(string pNumeroContrato, int pNumeroParcela, double pValorPago, DateTime pDataMovimento,
            TipoMovimentoBaixa pTipoMovimentoBaixa, int pHistoricoFinanceiro, int pCodigoUsuario, bool pFechamentoContabil)
        {
            // Besides the caller's data, the array carries a fixed 0, today's date with the time
            // cut off, and the closing flag as "S" or "N".
            object[] parametros = new object[]
            {
                pNumeroContrato,
                pNumeroParcela,
                pValorPago,
                pDataMovimento,
                ConverterTipoMovimentoBaixa(pTipoMovimentoBaixa),
                pHistoricoFinanceiro,
                pCodigoUsuario,
                0,
                DateTime.Now.Date,
                pFechamentoContabil ? "S" : "N"
            }; ;

            // The return value of ExecutarRequisicao decides the outcome: 0 or below returns
            // normally, and anything above 0 throws. The instalment number and the text from
            // DescricaoErroBaixa are passed as the arguments for the {0} and {1} placeholders;
            // code 3 on instalment 5, for example, pairs "5" with "Parcela está liquidada!".
            int codigoErro = AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BAIXA_PARCELA, ref parametros);

            if (codigoErro > 0)
                throw new EBackOfficeBaseException("Erro na baixa da parcela {0}. {1}", new object[] { pNumeroParcela.ToString(), DescricaoErroBaixa(codigoErro) });
        }

        /// <summary>
        /// Descrçao da mensagem de erro na baixa de parcelas.
        /// </summary>
        /// <param name="pCodigoErro"></param>
        /// <returns></returns>
        private string DescricaoErroBaixa(int pCodigoErro)
        {
            // Only the listed codes have their own text. Any other code, such as 4, yields "Erro 4
            // não identificado!", so an unlisted code still produces a message.
            string descricaoErro = string.Empty;

            if (pCodigoErro == 1)
                descricaoErro = "Parcela não pode ser calculada!";
            else if (pCodigoErro == 2)
                descricaoErro = "Valor do Pagamento é inferior ao Saldo Devedor da Parcela!";
            else if (pCodigoErro == 3)
                descricaoErro = "Parcela está liquidada!";
            else if (pCodigoErro == 6)
                descricaoErro = "Valor do Pagamento não pode ser zero para pagamentos parciais!";
            else if (pCodigoErro == 7)
                descricaoErro = "Histórico Financeiro inválido!";
            else if (pCodigoErro == 9)
                descricaoErro = "Data do Movimento não pode ser maior que a data do sistema!";
            else if (pCodigoErro == 10)
                descricaoErro = "Data do Movimento deve ser superior a data do último fechamento!";
            else if (pCodigoErro == 11)
                descricaoErro = "Parcela não localizada!";
            else if (pCodigoErro == 12)
                descricaoErro = "Data do Movimento deve ser maior que a Data Base do Contrato!";
            else if (pCodigoErro == 13)
                descricaoErro = "Data do Movimento não pode ser anterior a data do último lançamento!";
            else if (pCodigoErro == 16)
                descricaoErro = "Valor da Baixa é superior ao máximo permitido!";
            else if (pCodigoErro == 17)
                descricaoErro = "Data do Movimento diferente da data de referência de cálculo!";
            else if (pCodigoErro == 28)
                descricaoErro = "Não é permitido Movimento em dia não útil!";
            else if (pCodigoErro == 31)
                descricaoErro = "Número do Contrato não localizado!";
            else if (pCodigoErro == 32)
                descricaoErro = "Cliente do Contrato não localizado!";
            else
                descricaoErro = string.Format("Erro {0} não identificado!", pCodigoErro);

            return descricaoErro;
        }

        public void CriarTabelaTemporariaPARCBXA()
        {
            // The leading check drops any #PARCELA_BXA already present so the script can run again
            // without a name clash. A #-prefixed table in SQL Server is local to the session that
            // created it, so later calls see it only on that same session. The unique index
            // rejects a second row with the same PBNROPER, PBNRPARC and PBCNTRL.
            string query = @"If Object_Id( 'tempdb..#PARCELA_BXA') IS NOT NULL DROP TABLE #PARCELA_BXA

                Create Table #PARCELA_BXA (PBNROPER Varchar(15) Not Null, PBNRPARC INT Not Null, PBCNTRL INT Not Null, PBDTMOV SmallDateTime Not Null, PBTPMOV Int Not Null, PBVLRPAGO Float Not Null, PBCODHFIN INT Not Null, PBCODREC Varchar(5) Not Null,
                                        PBCODACOB Varchar(3) Null, PBNRLNH Integer Not Null,PBCODMOV Varchar(2) Not Null, PBSLDGDT Float Not Null, PBSLDGRAP Float Not Null, PBSITPARC Tinyint Not Null, PBCODERRO Integer Not Null, PBDTVCTO SmallDateTime Null, 
                                        PBQTPGSAC Tinyint Null, PBUSUARIO Int Null, PBTPMORA Varchar(1) Null, PBCODMDMR Varchar(2) Null, PBTXJRMR Float Null, PBTXJRMRSC Varchar(1) Null, PBTXJRAP Float Null, PBDTPAG SmallDateTime Null, PBDSCRAP Float Null, PBDIFMAX Float Null)

                Create Unique Index #PARCELA_BXA_IN1 On #PARCELA_BXA( PBNROPER, PBNRPARC, PBCNTRL)
  
                Create Index #PARCELA_BXA_IN2 On #PARCELA_BXA( PBSITPARC )";

            AcessoTabelasIXTEREN.ExecutarQuery(query);
        }

        /// <summary>
        /// Procedure que executa a baixa das parcelas da tabela temporária #PARCELA_BXA.
        /// </summary>
        /// <param name="pCodigoUsuario">Código do usuário.</param>
        /// <param name="pDataMovimento">Data do movimento.</param>
        /// <param name="pFechamentoContabil">Lançar na data corrente ou do último fechamento contábil.</param>
        /// <param name="pDifMax">Diferença máxima.</param>
        public void BaixarParcelasLote(int pCodigoUsuario, DateTime pDataMovimento, bool pFechamentoContabil, double pDifMax)
        {
            // Only the user, the movement date, pDifMax and the closing flag vary. Every other
            // value is a fixed literal sent in the same position on each call.
            object[] parametros = new object[]
             {
                pCodigoUsuario,
                pDataMovimento,
                1,
                "V",
                pDifMax,
                15,
                "040",
                9999.0,
                "",
                "O",
                "N",
                0.0,
                0,
                pFechamentoContabil?"S":"N"
             };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BAIXA_ExecutaBaixa, ref parametros);

        }

        /// <summary>
        /// Finalizar o arquivo baixa automatica.
        /// </summary>
        /// <param name="pIDArquivo"></param>
        public void FinalizarProcessamentoArquivo(int pIDArquivo)
        {
            object[] parametros = new object[]
            {
                pIDArquivo
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BAIXA_FinalizarArquivo, ref parametros);
        }


        public void BaixaParcelasEmpregador(int pIDArquivo, DateTime pDataMovimento, int pCodigoUsuario, int pNumeroBoleto, bool pFechamentoContabil)
        {
            // Settles by file id, sending the boleto number, the current date and time and the
            // closing flag. Unlike BaixarParcela, the return value of the call is not read here.
            object[] parametros = new object[]
           {
                pIDArquivo,
                pDataMovimento,
                pCodigoUsuario,
                pNumeroBoleto,
                DateTime.Now,
                pFechamentoContabil ? "S" : "N"
           }; ;

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BAIXA_EMPREGADOR, ref parametros);
        }

        #region Constructor

        public DispatcherBaixa() { }

        #endregion
    }
}
