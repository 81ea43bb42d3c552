using System;

namespace IXTEREN.Back.DML.Exceptions
{
    /// <summary>
    /// Erro de negócio do back-office; a mensagem é o formato preenchido com os argumentos.
    /// </summary>
    public class EBackOfficeBaseException : Exception
    {
        #region Construtores
        public EBackOfficeBaseException(string pFormato, params object[] pArgs)
            : base(Formatar(pFormato, pArgs))
        {
        }

        public EBackOfficeBaseException(Exception pInner, string pFormato, params object[] pArgs)
            : base(Formatar(pFormato, pArgs), pInner)
        {
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Sem argumentos, o formato já é a mensagem (pode conter chaves vindas de outra mensagem).
        /// </summary>
        private static string Formatar(string pFormato, object[] pArgs)
        {
            return pArgs == null || pArgs.Length == 0 ? pFormato : string.Format(pFormato, pArgs);
        }
        #endregion
    }
}
