namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using DML;
    using System;
    using System.Data;


    public class BoRemessaConsignacao
    {
        /*
        * Busca registro de Parcelas aberto de um Empregador para Gerar Arquivo de Descontos. 
        * (Parametro Datas somente replica de outra consulta. Não funciona)
        */
        public DataSet ConsultarParcelasAbertoEmpregador(int pCodigoEmpregador, DateTime pDataInicio, DateTime pDataFim)
        {
            DispatcherRemessaConsignacao oDao = new DispatcherRemessaConsignacao();
            return oDao.ConsultarParcelasAbertoEmpregador(pCodigoEmpregador, pDataInicio, pDataFim);

        }
    }
}
