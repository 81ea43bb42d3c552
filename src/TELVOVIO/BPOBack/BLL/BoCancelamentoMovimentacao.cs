using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Reverses posted instalment movements, all within a single transaction.
    /// </summary>
    public class BoCancelamentoMovimentacao
    {
        /// <summary>
        /// Método para Cancelar o Movimento de Parcelas.
        /// </summary>
        /// <param name="pNumeroContrato">Número do Contrato</param>
        /// <param name="pParcelas">Lista de Parcelas</param>
        /// <param name="pMotivo">Motivo que levou ao Cancelamento</param>
        /// <param name="pCodigoUsuario">Usuário que realizou Cancelamento.</param>
        /// <param name="pFechamentoContabil">Fechamento Contábil.</param>
        public void CancelarMovimentoParcelas(string pNumeroContrato, Parcelas pParcelas, string pMotivo, int pCodigoUsuario, bool pFechamentoContabil)
        {
            // The dispatcher is created before the transactional dispatcher, but it must still be
            // registered before BeginTrans.
            DispatcherCancelamentoMovimentacao Dispatcher = new DispatcherCancelamentoMovimentacao();

            //Cria Dispatchers
            DispatcherTransacionalJD DispatcherTransacional = new DispatcherTransacionalJD();

            DispatcherTransacional.AddDispatcher(Dispatcher);

            //Inicia Transação
            DispatcherTransacional.BeginTrans();

            // A failure on any instalment rolls back every reversal already made in this call.
            try
            {
                // The movement to reverse is identified by the instalment's Controle value. The
                // fourth argument is always 0 here.
                foreach (Parcela parcela in pParcelas)
                    Dispatcher.CancelarMovimentacao(pNumeroContrato, parcela.NumeroParcela, parcela.Controle, 0, pMotivo, pCodigoUsuario, pFechamentoContabil);

                //Confirma Transação
                DispatcherTransacional.Commit();
            }
            catch (Exception ex)
            {
                //Desfaz Transação
                DispatcherTransacional.Rollback();
                // The caller gets only the original message.
                throw new Exception(ex.Message);
            }
        }

    }
}
