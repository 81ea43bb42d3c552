/*
 * Serializable list of ParcelaRenegociacao; OperacaoRenegociacao holds one of these for its
 * installments.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class ParcelasRenegociacao : List<ParcelaRenegociacao>
    {
        public ParcelasRenegociacao() { }

        public ParcelasRenegociacao(List<ParcelaRenegociacao> pList) : base(pList) { }
    }
}
