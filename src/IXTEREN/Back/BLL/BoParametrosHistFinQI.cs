/*
 * Reads and saves the QI financial history parameter list, each call going to a new
 * DispatcherParametrosHistFinQI.
 */
using IXTEREN.Back.BLL;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoParametrosHistFinQI
    {
        public ParametrosHistFinQILista Consultar()
        {
            return new DispatcherParametrosHistFinQI().Consultar();

        }//Consultar

        public void Alterar(ParametrosHistFinQILista pParametros)
        {
            new DispatcherParametrosHistFinQI().Alterar(pParametros);

        }//Alterar
    }

}
