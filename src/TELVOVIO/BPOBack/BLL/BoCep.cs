using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.Validacao;
using TELVOVIO.BPOBack.DAL.Base;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para CEP.
    /// </summary>
    public class BoCep
    {
        /// <summary>
        /// Método que efetua a consulta do CEP, retornando o objeto CEP.
        /// </summary>
        /// <param name="pNumeroCEP">Número do CEP para ser consultado.</param>
        /// <returns>Objeto CEP com a informação desejada.</returns>
        public CEP ConsultarCEP(string pNumeroCEP)
        {
            // The postal code string is passed through as given, with no formatting or validation
            // at this layer.
            DispatcherCEP Dispatcher = new DispatcherCEP();
            return Dispatcher.ConsultarCEP(pNumeroCEP);
        }
    }


}
