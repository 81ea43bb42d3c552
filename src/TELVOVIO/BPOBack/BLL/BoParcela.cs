/*
 * Query and update layer for installments. Each method creates its own DispatcherParcelas and
 * returns its result unchanged, so filtering, ordering and what comes back for no match are all
 * decided in the data layer. No state is kept between calls.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using DML;
    using DML.TiposBack;
    using System;

    public class BoParcela
    {
        /// <summary>
        /// How the installment number, situation type and history flag combine into a filter is
        /// decided by the dispatcher; nothing is checked here.
        /// </summary>
        public Parcelas ConsultarParcelas(string pNumeroContrato, int pNumeroParcela, TipoSituacaoParcela pTipoSituacaoParcela, bool pConsultaHistorico)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelas(pNumeroContrato, pNumeroParcela, pTipoSituacaoParcela, pConsultaHistorico);
        }

        /*
        * Busca registro de Parcelas com Prorrogação de Vencimento do Primeiro. Usada p/ Cobrança em Atraso.
        */
        public Parcelas ConsultarParcelasProrrogacaoVcto(string pNumeroContrato)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasProrrogacaoVcto(pNumeroContrato);
        }

        /*
        * Busca registro de Parcelas em Estorno. Usada p/ Cobrança em Atraso.
        */
        public Parcelas ConsultarParcelasEstorno(string pNumeroContrato)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasEstorno(pNumeroContrato);
        }

        /* 
        * Busca registro de Parcelas Canceladas em uma determinada data. 
        */
        public Parcelas ConsultarParcelasCancelamentoMovimentacao(string pNumeroContrato, DateTime pDataReferencia)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasCancelamentoMovimentacao(pNumeroContrato, pDataReferencia);
        }

        /// <summary>
        /// Open installments for every operation of a CPF; the overload below narrows them to one
        /// employer and matricula.
        /// </summary>
        public Parcelas ConsultarParcelasAbertoCPF(string pCPF)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasAbertoCPF(pCPF);
        }

        public Parcelas ConsultarParcelasAbertoMatricula(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasAbertoMatricula(pCodigoEmpregador, pCPF, pMatricula);
        }

        /// <summary>
        /// Installments settled within a date range; the overload below takes an operation number
        /// instead.
        /// </summary>
        public Parcelas ConsultarParcelasLiquidadas(DateTime pDataInicio, DateTime pDataFim)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasLiquidadas(pDataInicio, pDataFim);
        }

        public Parcelas ConsultarParcelasLiquidadas(string pOperacao)
        {
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasLiquidadas(pOperacao);
        }

        /* 
        * Atualiza o campos "NUMERO_TITULO" das parcelas da lista. 
        */
        public void AtualizarParcelasNrTit(Parcelas pParcelas)
        {
            // Sends the whole list in one dispatcher call; no DispatcherTransacionalJD is opened
            // here.
            DispatcherParcelas oDao = new DispatcherParcelas();
            oDao.AtualizarParcelasNrTit(pParcelas);
        }

        /*
		* Consulta as parcelas de um título
		*/
        public Parcelas ConsultarParcelasNrTit(string pNumeroTitulo)
        {
            // Looks installments up by the title number that AtualizarParcelasNrTit writes.
            DispatcherParcelas oDao = new DispatcherParcelas();
            return oDao.ConsultarParcelasNrTit(pNumeroTitulo);
        }
    }
}
