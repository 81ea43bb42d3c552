/*
 * Serializable list of OperacaoRenegociacao; the list constructor copies the given items and
 * throws on null.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    public class OperacoesRenegociacao : List<OperacaoRenegociacao>
    {
        public OperacoesRenegociacao() { }

        public OperacoesRenegociacao(List<OperacaoRenegociacao> pList) : base(pList) { }
    }
}
