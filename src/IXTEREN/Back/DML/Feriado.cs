/*
 * Pairs a holiday date with its description, with no XML mapping attributes.
 */
namespace IXTEREN.Back.DML
{
    using System;

    [Serializable()]
    public class Feriado
    {
        #region Propriedades

        public DateTime DataFeriado { get; set; }

        public String DescricaoFeriado { get; set; }

        #endregion
    }
}
