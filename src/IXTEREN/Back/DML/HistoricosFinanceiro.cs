/*
 * A named List of HistoricoFinanceiro. The list constructor copies the given items and throws on
 * null.
 */
namespace IXTEREN.Back.DML
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class HistoricosFinanceiro : List<HistoricoFinanceiro>
    {
        #region Construtores

        public HistoricosFinanceiro()
            : base()
        {
        }

        public HistoricosFinanceiro(List<HistoricoFinanceiro> pList)
            : base(pList)
        {
        }

        #endregion
    }
}
