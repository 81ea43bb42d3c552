using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Operacoes da BO referente a consulta e manutenenção de dados da tabela 2W_PARAMETROS_HISTFIN_QI (Parâmetros para usar conta corrente).
    /// Usado em conjunto com a BoParametrosBack.
    /// </summary>
    public class BoParametrosHistFinQI
    {
        /// <summary>
        /// Returns the full list of account history parameters.
        /// </summary>
        public ParametrosHistFinQILista Consultar()
        {
            return (new DispatcherParametrosHistFinQI().Consultar());
        }

        /// <summary>
        /// Saves the whole parameter list at once through the dispatcher.
        /// </summary>
        public void Alterar(ParametrosHistFinQILista pParametros)
        {
            new DispatcherParametrosHistFinQI().Alterar(pParametros);
        }

    }
}
