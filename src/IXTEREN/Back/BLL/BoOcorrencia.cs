/*
 * Business rules for occurrence types and for the occurrence entries posted against operations and
 * installments. Most methods build an entity or pass their parameters to a new
 * DispatcherOcorrencia. The two deletions check first: an occurrence type is refused while entries
 * still reference it, and an entry is looked up and refused unless it was posted today.
 * ConsultarOcorrenciasCombo reuses ConsultarOcorrencias and prepends a placeholder item. Every
 * call creates its own dispatcher, so no state carries over between calls.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using static IXTEREN.Back.DML.TiposBack;
using System;
using System.Linq;

namespace IXTEREN.Back.BLL
{
    public class BoOcorrencia
    {
        /// <summary>
        /// ConsultarOcorrenciasCombo calls this with code 0 and an empty description.
        /// </summary>
        public Ocorrencias ConsultarOcorrencias(int pCodOcor, string pDescricao)
        {
            return new DispatcherOcorrencia().ConsultarOcorrencias(pCodOcor, pDescricao);

        }//ConsultarOcorrencias

        /// <summary>
        /// No validation of the description happens here; the int the dispatcher returns is passed
        /// back unchanged.
        /// </summary>
        public int IncluirOcorrencia(string pDescricao)
        {
            return new DispatcherOcorrencia().IncluirOcorrencia(pDescricao);

        }//IncluirOcorrencia

        public void AlterarOcorrencia(int pCodOcor, string pDescricao)
        {
            // Only Codigo and Descricao are set, so every other property of the entity sent for
            // update keeps its default value.
            Ocorrencia ocor = new Ocorrencia();
            ocor.Codigo = pCodOcor;
            ocor.Descricao = pDescricao;

            new DispatcherOcorrencia().AlterarOcorrencia(ocor);

        }//AlterarOcorrencia

        public void ExcluirOcorrencia(int pCodOcor)
        {
            // The same dispatcher instance runs the check and then the delete.
            DispatcherOcorrencia dispatcher = new DispatcherOcorrencia();
            bool existeLanc = dispatcher.ExisteLancamentosOcorrencia(pCodOcor);

            // The delete is refused while entries still reference this code, raised as a plain
            // Exception with a user-facing message.
            if (existeLanc)
            {
                throw new Exception("Ocorrência não pode ser excluída pois já existem lançamentos vinculados à ela!");
            }

            dispatcher.ExcluirOcorrencia(pCodOcor);

        }//ExcluirOcorrencia

        public Ocorrencias ConsultarOcorrenciasCombo()
        {
            Ocorrencias listaOcorrencias = this.ConsultarOcorrencias(0, "");

            // A null result becomes an empty list so the placeholder can still be inserted, which
            // yields a list of one item.
            if (listaOcorrencias == null)
            {
                listaOcorrencias = new Ocorrencias();
            }

            // The placeholder has Codigo 0 and goes at index 0, so a selected code of 0 means
            // nothing was chosen; for example, three occurrences become four items.
            listaOcorrencias.Insert(0, new Ocorrencia { Codigo = 0, Descricao = "Selecione uma Ocorrência" });

            return listaOcorrencias;
        }//ConsultarOcorrenciasCombo

        /// <summary>
        /// When omitted, pNrParc defaults to 0, and the four values form the filter entity.
        /// </summary>
        public LancamentosOcorrencias ConsultarLancamentosOcor(int pCodLanc, string pNrOper, DateTime pDtOcor, int pNrParc = 0)
        {
            LancamentoOcorrencia lancOcorr = new LancamentoOcorrencia();
            lancOcorr.Codigo = pCodLanc;
            lancOcorr.NumeroOperacao = pNrOper;
            lancOcorr.NumeroParcela = pNrParc;
            lancOcorr.DataOcorrencia = pDtOcor;

            return new DispatcherOcorrencia().ConsultarLancamentosOcor(lancOcorr);

        }//ConsultarLancamentosOcor

        public int IncluirLancamentoOcor(int pCodOcor, string pNrOper, DateTime pDtOcor, string pObs, int pCodUsu, int pNrParc = 0)
        {
            LancamentoOcorrencia lancamentoOcorrencia = new LancamentoOcorrencia();

            lancamentoOcorrencia.CodigoOcorrencia = pCodOcor;
            lancamentoOcorrencia.NumeroOperacao = pNrOper;
            lancamentoOcorrencia.NumeroParcela = pNrParc;
            // The posting time is always the current local time, not a caller value;
            // ExcluirLancamentoOcor later compares its date with today.
            lancamentoOcorrencia.DataLancamento = DateTime.Now;
            lancamentoOcorrencia.DataOcorrencia = pDtOcor;
            lancamentoOcorrencia.Obs = pObs;
            lancamentoOcorrencia.CodUsu = pCodUsu;

            return new DispatcherOcorrencia().IncluirLancamentoOcor(lancamentoOcorrencia);

        }//IncluirLancamentoOcor

        public void ExcluirLancamentoOcor(int pCodLanc, string pNrOper, int pNrParc, int pCodOcor, DateTime pDtOcor)
        {
            DispatcherOcorrencia dispatcher = new DispatcherOcorrencia();
            LancamentoOcorrencia lancOcorr = new LancamentoOcorrencia();
            lancOcorr.Codigo = pCodLanc;
            lancOcorr.CodigoOcorrencia = pCodOcor;
            lancOcorr.NumeroOperacao = pNrOper;
            lancOcorr.NumeroParcela = pNrParc;
            lancOcorr.DataOcorrencia = pDtOcor;

            // The entry is looked up with the same filters before anything is deleted, so its
            // existence and posting date can be checked.
            LancamentosOcorrencias listaLancOcorr = dispatcher.ConsultarLancamentosOcor(lancOcorr);

            if (listaLancOcorr == null || !listaLancOcorr.Any())
            {
                throw new Exception("Ocorrência não encontrada para exclusão!");
            }

            // Only the first match is checked and then deleted by its Codigo; an entry posted
            // yesterday at 23:59 is refused today.
            if (listaLancOcorr[0].DataLancamento.Date != DateTime.Today)
            {
                throw new Exception("Só podem ser excluídas ocorrências lançadas hoje!");
            }

            dispatcher.ExcluirLancamentoOcor(listaLancOcorr[0].Codigo);

        }//ExcluirLancamentoOcor

    }//Classe
}
