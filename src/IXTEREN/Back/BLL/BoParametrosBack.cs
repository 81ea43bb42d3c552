/*
 * Loads the general back-office parameters and attaches the QI financial history list read by a
 * second dispatcher; updates go to DispatcherParametros and return its bool result.
 */
using IXTEREN.Back.BLL;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoParametrosBack
    {
        public ParametrosBack Consultar()
        {
            ParametrosBack parmsBack = new DispatcherParametros().Consultar();
            parmsBack.ParametrosHistFinQILista = new DispatcherParametrosHistFinQI().Consultar();

            return parmsBack;

        }//Consultar

        public bool AtualizarParametros(ParametrosGerais parametros)
        {
            return new DispatcherParametros().Alterar(parametros);

        }//AtualizarParametros

    }
}
