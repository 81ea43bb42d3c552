/*
 * Checks and performs the reversal of an operation through one DispatcherEstornoOperacao, held in
 * a readonly field and reused by both methods of the instance.
 */
using System;
using IXTEREN.Back.DAL;

namespace IXTEREN.Back.BLL
{
    public class BoEstornoOperacao
    {
        private readonly DispatcherEstornoOperacao _dspEstornoOperacao = new DispatcherEstornoOperacao();

        public bool PermiteEstornoOperacao(string pNumeroContrato, DateTime pDataEstorno, bool pFechamentoContabil)
        {
            return _dspEstornoOperacao.PermiteEstornoOperacao(pNumeroContrato, pDataEstorno, pFechamentoContabil);
        }

        /// <summary>
        /// EstornarOperacao does not call PermiteEstornoOperacao itself.
        /// </summary>
        public void EstornarOperacao(string pNumeroContrato, DateTime pDataEstorno, int pCodigoUsuario, int pNumeroBoleto)
        {
            _dspEstornoOperacao.EstornarOperacao(pNumeroContrato, pDataEstorno, pCodigoUsuario, pNumeroBoleto);
        }
    }
}
