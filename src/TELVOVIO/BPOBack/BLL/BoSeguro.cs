/*
 * Insurance actions: list the active ones, extend or cancel one. Each call creates a new
 * DispatcherSeguro and forwards its arguments unchanged.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using System;
    using System.Collections.Generic;

    public class BoSeguro
    {
        public List<string> ConsultarSegurosAtivos()
        {
            return new DispatcherSeguro().ConsultarSegurosAtivos();
        }

        /// <summary>
        /// Prorroga o seguro do contrato informado
        /// </summary>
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
