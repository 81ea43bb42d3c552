/*
 * Lists active insurances, extends one operation and cancels a contract. Each call goes to a fresh
 * DispatcherSeguro instance, with nothing kept between calls.
 */
using System;
using System.Collections.Generic;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoSeguro
    {
        public List<string> ConsultarSegurosAtivos()
        {
            return new DispatcherSeguro().ConsultarSegurosAtivos();
        }

        public void ProrrogarSeguro(string pOperacao)
        {
             new DispatcherSeguro().ProrrogarSeguro(pOperacao);
        }

        public void CancelarSeguro(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
             new DispatcherSeguro().CancelarSeguro(pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto);
        }
    }
}
