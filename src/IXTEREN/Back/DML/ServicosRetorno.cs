using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// lista de dados de retorno de um servico
    /// </summary>
    public class ServicosRetorno : List<ServicoRetorno>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public ServicosRetorno() { }

        /// <summary>
        /// Construtor que recebe uma lista de ServicoRetorno
        /// </summary>
        /// <param name="pList"></param>
        public ServicosRetorno(List<ServicoRetorno> pList) : base(pList) { }
    }
}
