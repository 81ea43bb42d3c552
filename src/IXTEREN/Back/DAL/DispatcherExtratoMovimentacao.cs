using IXTEREN.Back.DML;
using IXTEREN.Util;
using System;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Records one movement statement entry with its amounts and discounts per component.
    /// </summary>
    internal class DispatcherExtratoMovimentacao : DispatcherBaseJD
    {
        const string PROC_EXTRATO_MOVIMENTACAO_INCLUIR = "JD_SP_EXTRATO_MOVIMENTACAO_INCLUIR";

        public void IncluirExtratoMovimentacao(DateTime pDataRef, string pNumeroContrato, int pNumeroParcela, int pNumeroControle, int pNumeroBoleto, TiposBack.TipoMovimentoParcela pTipoMovimentoParcela, double pVlmPr, double pVlmJr, double pVlmMr, double pVlmMlt, double pVlmIoc, double pVlmRap, double pVlmExc, double pDscPr, double pDscJr, double pDscMr, double pDscMlt, double pDscIoc, double pDscRap, int pCodigoUsuario, DateTime pDataMovimento)
        {
            // The movement type is converted before sending, and today's date is inserted as the
            // seventh value, between the movement type and the amounts; the caller-supplied
            // movement date goes last.
            var parameters = new object[] { pDataRef, pNumeroContrato, pNumeroParcela, pNumeroControle, pNumeroBoleto, TiposBack.ConverterTipoMovimentoParcela(pTipoMovimentoParcela), DateTime.Now.Date, pVlmPr, pVlmJr, pVlmMr, pVlmMlt, pVlmIoc, pVlmRap, pVlmExc, pDscPr, pDscJr, pDscMr, pDscMlt, pDscIoc, pDscRap, pCodigoUsuario, pDataMovimento };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_EXTRATO_MOVIMENTACAO_INCLUIR, ref parameters);
        }
    }
}
