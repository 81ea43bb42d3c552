/*
 * Pass-through for operation reversals: one method asks whether a contract may be reversed on a
 * given date, and the other performs the reversal, each through its own new
 * DispatcherEstornoOperacao.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;
    using System;
    public class BoEstornoOperacao
    {
        public bool PermiteEstornoOperacao(string pNumeroContrato, DateTime pDataEstorno, bool pFechamentoContabil)
        {
            DispatcherEstornoOperacao dispatcherEstornoOperacao = new DispatcherEstornoOperacao();
            return dispatcherEstornoOperacao.PermiteEstornoOperacao(pNumeroContrato, pDataEstorno, pFechamentoContabil);
        }

        /// <summary>
        /// This method does not call PermiteEstornoOperacao itself, so a caller that needs that
        /// check must make it first.
        /// </summary>
        public void EstornarOperacao(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
            DispatcherEstornoOperacao dispatcherEstornoOperacao = new DispatcherEstornoOperacao();
            dispatcherEstornoOperacao.EstornarOperacao(pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto);
        }
    }
}
