/*
 * Reads the general parameters and attaches the financial-history QI parameter list from a second
 * dispatcher. AtualizarParametros writes only ParametrosGerais and returns the dispatcher's
 * success flag.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using DAL;
    using DML;
    using DML.Exceptions;


    public class BoParametrosBack
    {
        public ParametrosBack Consultar()
        {
            ParametrosBack oRetorno = new DispatcherParametros().Consultar();

            oRetorno.ParametrosHistFinQILista = new DispatcherParametrosHistFinQI().Consultar();

            return oRetorno;
        }

        /// <summary>
        /// Grava no BD os dados da classe Parametros.
        /// </summary>
        public bool AtualizarParametros(ParametrosGerais parametros)
        {
            return new DispatcherParametros().Alterar(parametros);
        }

    }
}
