using System;
using IXTEREN.Util.Dados;
using IXTEREN.Util.Tipos;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    ///  Classe que realiza todos os acessos a aos Dados para a tabela de Extrato Movimentação Financeiro [JDEXTRATO_MOV]
    /// </summary>
    internal class DispatcherExtratoMovimentacao : DispatcherBaseJD
    {
        #region Constantes de Procedure de Extrato Movimentação

        /// <summary>
        /// Inserts one movement statement entry per call.
        /// </summary>
        private const string PROC_EXTRATO_MOVIMENTACAO_INCLUIR = "JD_SP_EXTRATO_MOVIMENTACAO_INCLUIR";

        #endregion

        #region Métodos Internos de Extrato Movimentação

        /// <summary>
        /// Método para incluir um Extrato.
        /// </summary>
        /// <param name="pDataRef">Data de Referencia</param>
        /// <param name="pNumeroContrato">Nº Operação</param>
        /// <param name="pNumeroParcela">Nr. Parcela</param>
        /// <param name="pNumeroControle">Nr. Controle Parcela</param>
        /// <param name="pNumeroBoleto">Nr. Boleto da Parcela Quitada</param>
        /// <param name="pTipoMovimentoParcela">Tipo do Movimento</param>
        /// <param name="pVlmPr">Valor da Movimentação Principal</param>
        /// <param name="pVlmJr">Valor da Movimentação Juros</param>
        /// <param name="pVlmMr">Valor da Movimentação Mora</param>
        /// <param name="pVlmMlt">Valor da Movimentação Multa</param>
        /// <param name="pVlmIoc">Valor da Movimentação Iof</param>
        /// <param name="pVlmRap">Valor da Movimentação Rap</param>
        /// <param name="pVlmExc">Valor da Movimentação Desconto Excedente</param>
        /// <param name="pDscPr">Desconto principal</param>
        /// <param name="pDscJr">Desconto juros</param>
        /// <param name="pDscMr">Desconto mora</param>
        /// <param name="pDscMlt">Desconto multa</param>
        /// <param name="pDscIoc">Desconto iof</param>
        /// <param name="pDscRap">Desconto rap</param>
        /// <param name="pCodigoUsuario">Código do Usuario que criou o extrato</param>
        /// <param name="pDataMovimento">Data do Movimento</param>
        public void IncluirExtratoMovimentacao(DateTime pDataRef, string pNumeroContrato, int pNumeroParcela, int pNumeroControle, int pNumeroBoleto, TiposBack.TipoMovimentoParcela pTipoMovimentoParcela, double pVlmPr, double pVlmJr, double pVlmMr, double pVlmMlt, double pVlmIoc, double pVlmRap, double pVlmExc, double pDscPr, double pDscJr, double pDscMr, double pDscMlt, double pDscIoc, double pDscRap, int pCodigoUsuario, DateTime pDataMovimento)
        {
            // Today's date without time is inserted sixth, between the movement type and the
            // principal amount, so these values do not follow the method's parameter order one to
            // one.
            object[] parametros = new object[] { pDataRef, 
                                                pNumeroContrato, 
                                                pNumeroParcela, 
                                                pNumeroControle, 
                                                pNumeroBoleto, 
                                                TiposBack.ConverterTipoMovimentoParcela(pTipoMovimentoParcela), 
                                                DateTime.Now.Date, 
                                                pVlmPr, 
                                                pVlmJr, 
                                                pVlmMr, 
                                                pVlmMlt, 
                                                pVlmIoc,
                                                pVlmRap, 
                                                pVlmExc, 
                                                pDscPr, 
                                                pDscJr, 
                                                pDscMr, 
                                                pDscMlt, 
                                                pDscIoc, 
                                                pDscRap, 
                                                pCodigoUsuario, 
                                                pDataMovimento };
            AcessoTabelasJD.ExecutarRequisicao(PROC_EXTRATO_MOVIMENTACAO_INCLUIR, ref parametros); 
        }
        #endregion
    }
}
