/*
 * Passes acquisition operations to DispatcherAquisicaoOperacao: a batch insert loop, a status
 * update for one file line and a lookup of all operations of a file. Each method uses its own
 * dispatcher instance.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using static IXTEREN.Back.DML.TiposBack;
using System;

namespace IXTEREN.Back.BLL
{
    public class BoAquisicaoOperacao
    {
        /// <summary>
        /// Inserts each operation in enumeration order on one dispatcher, with no
        /// DispatcherTransacionalJD, so this method does not undo earlier inserts when a later one
        /// throws. The failure is rethrown as EBackOfficeBaseException, with the original as inner
        /// exception.
        /// </summary>
        public void LancarAquisicaoOperacao(AquisicaoOperacoes pOperacoes)
        {
            DispatcherAquisicaoOperacao Dispatcher = new DispatcherAquisicaoOperacao();

            try
            {
                foreach (AquisicaoOperacao AquisicaoOperacao in pOperacoes)
                {
                    Dispatcher.IncluirAquisicaoOperacao(AquisicaoOperacao);
                }
            }
            catch (Exception ex)
            {
                throw new EBackOfficeBaseException(ex, "Erro no lançamento das Operações. Erro: " + ex.Message);
            }


        }

        /// <summary>
        /// The record is located by file ID, line number and operation number, and it receives the
        /// new status and note as given.
        /// </summary>
        public void AtualizarAquisicaoOperacao(int pIdArquivo, int pNrLinha, string pNumeroOperacao, StatusProcessamento pStatusProcessamento, string pObservacao)
        {            
            new DispatcherAquisicaoOperacao().AtualizarAquisicaoOperacao(pIdArquivo, pNrLinha, pNumeroOperacao, pStatusProcessamento, pObservacao);
        }

        public AquisicaoOperacoes ConsultarAquisicaoLote(int pIdArquivo)
        {
            return new DispatcherAquisicaoOperacao().ConsultarAquisicaoLote(pIdArquivo);
        }

    }
}
