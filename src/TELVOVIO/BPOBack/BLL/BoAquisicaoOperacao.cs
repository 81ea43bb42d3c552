/*
 * Business-layer wrapper for acquisition operations. A batch is inserted one item at a time
 * through a single DispatcherAquisicaoOperacao, while status updates and per-file lookups each use
 * a new dispatcher.
 */
using System;

using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.Exceptions;
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.BLL
{
    public class BoAquisicaoOperacao
    {
        public void LancarAquisicaoOperacao(AquisicaoOperacoes pOperacoes)
        {
            DispatcherAquisicaoOperacao dspOperacoes = new DispatcherAquisicaoOperacao();

            // No transaction is opened around the loop, and the first failing insert stops it. The
            // exception is rethrown as EBackOfficeBaseException, with the original as inner
            // exception and its message appended.
            try
            {
                foreach (AquisicaoOperacao reOperacao in pOperacoes)
                {
                    dspOperacoes.IncluirAquisicaoOperacao(reOperacao);
                }
            }
            catch (Exception caEx)
            {
                throw new EBackOfficeBaseException(caEx, "Erro no lançamento das Operações. Erro: " + caEx.Message);
            }
          
        }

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
