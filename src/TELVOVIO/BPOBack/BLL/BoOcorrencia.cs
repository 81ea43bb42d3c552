/*
 * Manages occurrence types and the occurrences posted against operations, all through
 * DispatcherOcorrencia. Type maintenance covers query, insert, update, delete and a combo list,
 * and posting maintenance covers query, insert and delete. Two guard rules live here. A type that
 * already has postings cannot be deleted, and a posting can only be deleted on the calendar day
 * shown by its DataLancamento.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;
    using System;
    using System.Linq;

    public class BoOcorrencia
    {
        public Ocorrencias ConsultarOcorrencias(int pCodOcor, string pDescricao)
        {
            DispatcherOcorrencia dispatcherOcorrencia = new DispatcherOcorrencia();

            return dispatcherOcorrencia.ConsultarOcorrencias(pCodOcor, pDescricao);
        }

        public int IncluirOcorrencia(string pDescricao)
        {
            DispatcherOcorrencia dispatcherOcorrencia = new DispatcherOcorrencia();
            return dispatcherOcorrencia.IncluirOcorrencia(pDescricao);
        }

        /// <summary>
        /// The update is sent as an Ocorrencia object, with only Codigo and Descricao set from the
        /// arguments.
        /// </summary>
        public void AlterarOcorrencia(int pCodOcor, string pDescricao)
        {
            TELVOVIO.BPOBack.DML.Ocorrencia ocorrencia = new TELVOVIO.BPOBack.DML.Ocorrencia();
            ocorrencia.Codigo = pCodOcor;
            ocorrencia.Descricao = pDescricao;

            DispatcherOcorrencia dispatcherOcorrencia = new DispatcherOcorrencia();
            dispatcherOcorrencia.AlterarOcorrencia(ocorrencia);
        }

        public void ExcluirOcorrencia(int pCodOcor)
        {
            DispatcherOcorrencia dispatcherOcorrencia = new DispatcherOcorrencia();
            // Deletion is refused with an exception whenever ExisteLancamentosOcorrencia reports
            // any posting for this code; otherwise the delete proceeds.
            if (dispatcherOcorrencia.ExisteLancamentosOcorrencia(pCodOcor))
                throw new Exception("Ocorrência não pode ser excluída pois já existem lançamentos vinculados à ela!");
            else
                dispatcherOcorrencia.ExcluirOcorrencia(pCodOcor);
        }

        /// <summary>
        /// Queries with code 0 and an empty description, then places a placeholder with code 0 at
        /// index 0. A null result becomes a list holding only the placeholder.
        /// </summary>
        public Ocorrencias ConsultarOcorrenciasCombo()
        {
            Ocorrencias ocors = ConsultarOcorrencias(0, "");
            if (ocors == null)
                ocors = new Ocorrencias();

            ocors.Insert(0, new Ocorrencia { Codigo = 0, Descricao = "Selecione uma Ocorrência" });
            return ocors;
        }

        /// <summary>
        /// pNrParc defaults to 0 when omitted. The criteria are packed into one
        /// LancamentoOcorrencia and handed to the dispatcher.
        /// </summary>
        public LancamentosOcorrencias ConsultarLancamentosOcor(int pCodLanc, string pNrOper, DateTime pDtOcor, int pNrParc = 0)
        {
            LancamentoOcorrencia ocor = new LancamentoOcorrencia
            {
                Codigo = pCodLanc,
                NumeroOperacao = pNrOper,
                NumeroParcela = pNrParc,
                DataOcorrencia = pDtOcor
            };

            return new DispatcherOcorrencia().ConsultarLancamentosOcor(ocor);
        }

        public int IncluirLancamentoOcor(int pCodOcor, string pNrOper, DateTime pDtOcor, string pObs, int pCodUsu, int pNrParc = 0)
        {
            // DataLancamento is stamped with DateTime.Now here, not taken from the caller.
            // ExcluirLancamentoOcor later compares the DataLancamento it reads back with today.
            LancamentoOcorrencia ocor = new LancamentoOcorrencia
            {
                CodigoOcorrencia = pCodOcor,
                NumeroOperacao = pNrOper,
                NumeroParcela = pNrParc,
                DataLancamento = DateTime.Now,
                DataOcorrencia = pDtOcor,
                Obs = pObs,
                CodUsu = pCodUsu
            };

            // Returns the int produced by the dispatcher's insert.
            return new DispatcherOcorrencia().IncluirLancamentoOcor(ocor);
        }

        public void ExcluirLancamentoOcor(int pCodLanc, string pNrOper, int pNrParc, int pCodOcor, DateTime pDtOcor)
        {
            DispatcherOcorrencia dispatcher = new DispatcherOcorrencia();
            // All five arguments become search criteria for locating the posting before it is
            // deleted.
            LancamentoOcorrencia ocor = new LancamentoOcorrencia { Codigo = pCodLanc, CodigoOcorrencia = pCodOcor, NumeroOperacao = pNrOper, NumeroParcela = pNrParc, DataOcorrencia = pDtOcor };
            LancamentosOcorrencias lanc = dispatcher.ConsultarLancamentosOcor(ocor);

            // A null or empty result means no matching posting, and the method stops with an
            // exception before deleting anything.
            if (lanc == null || !lanc.Any())
                throw new Exception("Ocorrência não encontrada para exclusão!");

            // Only the first match, lanc[0], is checked. Dates are compared without time, so a
            // posting made yesterday at 23:59 fails while one made today at 00:01 passes;
            // DateTime.Today uses local time.
            if (lanc[0].DataLancamento.Date != DateTime.Today)
                throw new Exception("Só podem ser excluídas ocorrências lançadas hoje!");

            // Deletes by the Codigo read back from the lookup rather than by pCodLanc directly.
            dispatcher.ExcluirLancamentoOcor(lanc[0].Codigo);
        }
    }
}
