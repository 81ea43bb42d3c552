using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Unlike Parcelas, not marked Serializable.
    /// </summary>
    public class ParcelasConfirmacao : List<ParcelaConfirmacao>
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public ParcelasConfirmacao() { }

        /// <summary>
        /// Construtor que recebe uma lista de parcelas
        /// </summary>
        /// <param name="pList"></param>
        public ParcelasConfirmacao(List<ParcelaConfirmacao> pList) : base(pList) { }
    }
}
