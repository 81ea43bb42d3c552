using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// lista de serviços
    /// </summary>
    public class Servicos : List<Servico>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public Servicos() { }

        /// <summary>
        /// Construtor que recebe uma lista de serviços
        /// </summary>
        /// <param name="pList"></param>
        public Servicos(List<Servico> pList) : base(pList) { }
    }
}
