/*
 * Installment queries and one update for the back office. Every method creates a new
 * DispatcherParcelas, passes its arguments unchanged, and returns the dispatcher's Parcelas list
 * or DataSet as is. No checks, defaults or transformations happen here, so any filtering rules sit
 * behind the dispatcher. Nothing is kept between calls, and no method depends on another having
 * run first.
 */
using System;
using System.Data;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.BLL
{
    public class BoParcela
    {
        public DataSet ConsultarParcelasLiquidacaoCNAB240(DateTime pDataInicio, DateTime pDataFim)
        {
            return new DispatcherParcelas().ConsultarParcelasLiquidacaoCNAB240(pDataInicio, pDataFim);

        }//ConsultarParcelasLiquidacaoCNAB240

        /// <summary>
        /// Combines four filters: contract, installment number, situation type and the
        /// pConsultaHistorico flag, passed in that order.
        /// </summary>
        public Parcelas ConsultarParcelas(string pNumeroContrato, int pNumeroParcela,
            TipoSituacaoParcela pTipoSituacaoParcela, bool pConsultaHistorico)
        {
            return new DispatcherParcelas().ConsultarParcelas(pNumeroContrato, pNumeroParcela,
                pTipoSituacaoParcela, pConsultaHistorico);

        }//ConsultarParcelas

        /// <summary>
        /// Takes only the contract number, and so do the estorno and open-by-CPF lookups below.
        /// </summary>
        public Parcelas ConsultarParcelasProrrogacaoVcto(string pNumeroContrato)
        {
            return new DispatcherParcelas().ConsultarParcelasProrrogacaoVcto(pNumeroContrato);

        }// ConsultarParcelasProrrogacaoVcto

        public Parcelas ConsultarParcelasEstorno(string pNumeroContrato)
        {
            return new DispatcherParcelas().ConsultarParcelasEstorno(pNumeroContrato);

        }//ConsultarParcelasEstorno

        /// <summary>
        /// The reference date is passed unchanged next to the contract number.
        /// </summary>
        public Parcelas ConsultarParcelasCancelamentoMovimentacao(string pNumeroContrato, DateTime pDataReferencia)
        {
            return new DispatcherParcelas().ConsultarParcelasCancelamentoMovimentacao(pNumeroContrato, pDataReferencia);

        }//ConsultarParcelasCancelamentoMovimentacao

        public Parcelas ConsultarParcelasAbertoCPF(string pCPF)
        {
            return new DispatcherParcelas().ConsultarParcelasAbertoCPF(pCPF);

        }//ConsultarParcelasAbertoCPF

        /// <summary>
        /// Needs the employer code together with CPF and registration.
        /// </summary>
        public Parcelas ConsultarParcelasAbertoMatricula(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            return new DispatcherParcelas().ConsultarParcelasAbertoMatricula(pCodigoEmpregador, pCPF, pMatricula);

        }//ConsultarParcelasAbertoMatricula

        /// <summary>
        /// Overload filtered by a date range; the one below filters by operation number.
        /// </summary>
        public Parcelas ConsultarParcelasLiquidadas(DateTime pDataInicio, DateTime pDataFim)
        {
            return new DispatcherParcelas().ConsultarParcelasLiquidadas(pDataInicio, pDataFim);

        }//ConsultarParcelasLiquidadas

        public Parcelas ConsultarParcelasLiquidadas(string pOperacao)
        {
            return new DispatcherParcelas().ConsultarParcelasLiquidadas(pOperacao);

        }//ConsultarParcelasLiquidadas

        /// <summary>
        /// Nothing is returned, and the whole list goes to the dispatcher in a single call.
        /// </summary>
        public void AtualizarParcelasNrTit(Parcelas pParcelas)
        {
             new DispatcherParcelas().AtualizarParcelasNrTit(pParcelas);

        }//AtualizarParcelasNrTit

        /// <summary>
        /// Looks up installments by title number, narrowed by situation type.
        /// </summary>
        public Parcelas ConsultarParcelasNrTit(string pNumeroTitulo, TipoSituacaoParcela pTipoSituacaoParcela)
        {
            return new DispatcherParcelas().ConsultarParcelasNrTit(pNumeroTitulo, pTipoSituacaoParcela);

        }//ConsultarParcelasNrTit
        
    }
}
