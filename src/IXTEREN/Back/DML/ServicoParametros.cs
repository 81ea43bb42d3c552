using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// lista de parametros para um servico
    /// </summary>
    public class ServicoParametros : List<ServicoParametro>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public ServicoParametros() { }

        /// <summary>
        /// Construtor que recebe uma lista de ServicoParametro
        /// </summary>
        /// <param name="pList"></param>
        public ServicoParametros(List<ServicoParametro> pList) : base(pList) { }
    }
}
