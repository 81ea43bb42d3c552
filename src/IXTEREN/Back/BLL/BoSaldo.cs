/*
 * Serves balance queries by contract number or by CPF and employer code, each forwarded to a fresh
 * DispatcherSaldo with nothing kept between calls.
 */
using System;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoSaldo
    {
        /// <summary>
        /// Covers the whole contract by fixing the installment range at 1 through 999 and calling
        /// the four-argument overload.
        /// </summary>
        public SaldoParcelas ConsultarSaldoOperacao(string pNumeroContrato, DateTime pDataSaldo)
        {
            return ConsultarSaldoOperacao(pNumeroContrato, pDataSaldo, 1, 999);
        }

        public SaldoParcelas ConsultarSaldoOperacao(string pNumeroContrato, DateTime pDataSaldo, int pNumeroParcelaInicial, int pNumeroParcelaFinal)
        {
             return new DispatcherSaldo().ConsultarSaldoOperacao(pNumeroContrato, pDataSaldo, pNumeroParcelaInicial, pNumeroParcelaFinal);
        }

        public SaldoParcelas ConsultarSaldoCPF(string pCPF, DateTime pDataSaldo, int pCodigoEmpregador)
        {
             return new DispatcherSaldo().ConsultarSaldoCPF(pCPF, pDataSaldo, pCodigoEmpregador);
        }
    }
}
