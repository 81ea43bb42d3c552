/*
 * Reads installment balances for a contract or for a CPF through a new DispatcherSaldo on each
 * call. The two-argument contract overload covers installments 1 to 999.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using DML;
    using System;

    public class BoSaldo
    {
        public SaldoParcelas ConsultarSaldoOperacao(string pNumeroContrato, DateTime pDataSaldo)
        {
            // The 1 to 999 range matches the one BoOperacao passes explicitly.
            return ConsultarSaldoOperacao(pNumeroContrato, pDataSaldo, 1, 999);
        }

        public SaldoParcelas ConsultarSaldoOperacao(string pNumeroContrato, DateTime pDataSaldo, int pNumeroParcelaInicial, int pNumeroParcelaFinal)
        {
            DispatcherSaldo oDao = new DispatcherSaldo();
            return oDao.ConsultarSaldoOperacao(pNumeroContrato, pDataSaldo, pNumeroParcelaInicial, pNumeroParcelaFinal);
        }

        /// <summary>
        /// Consulta o saldo dos contratos do CPF a partir da data indicada.
        /// </summary>
        public SaldoParcelas ConsultarSaldoCPF(string pCPF, DateTime pDataSaldo, int pCodigoEmpregador)
        {
            DispatcherSaldo oDao = new DispatcherSaldo();
            return oDao.ConsultarSaldoCPF(pCPF, pDataSaldo, pCodigoEmpregador);
        }
    }
}
