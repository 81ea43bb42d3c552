/*
 * Looks up a CEP by its number through DispatcherCEP and returns the result unchanged.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoCep
    {
        public CEP ConsultarCEP(string pNumeroCEP)
        {
            return new DispatcherCEP().ConsultarCEP(pNumeroCEP);
        }
    }
}
