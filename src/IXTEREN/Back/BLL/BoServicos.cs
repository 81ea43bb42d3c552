/*
 * Manages service requests through DispatcherServicos. It creates them with a duplicate check and
 * optional named parameters, records return values, and moves them through start, finish and
 * reprocessing. It also pages and counts them by filters and reschedules services stuck for too
 * long. Most calls share the one dispatcher built in the constructor, which is the only state an
 * instance works with. The many overloads fill in defaults and funnel into a single full-argument
 * version that reaches the dispatcher. Batch recovery first reads the stuck services, then
 * reschedules each through the same single-item method callers can use directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util.DML;
using static IXTEREN.Back.DML.TiposBack;

namespace IXTEREN.Back.BLL
{
    /// <summary>
    /// Classe que implementa as chamadas à camada DAL (DispatcherServicos), para serem consumidas pelas camadas superiores
    /// </summary>
    public class BoServicos
    {
        private readonly TiposSistema _tipoSistema;
        /// <summary>
        /// Built once per instance in the constructor and reused by most methods below.
        /// </summary>
        private readonly DispatcherServicos _dsp;

        /// <summary>
        /// Builds the dispatcher without a system type.
        /// </summary>
        public BoServicos()
        {
            _dsp = new DispatcherServicos();
        }

        /// <summary>
        /// Passes the system type on to the dispatcher it creates.
        /// </summary>
        public BoServicos(TiposSistema tipoSistema)
        {
            _tipoSistema = tipoSistema;
            _dsp = new DispatcherServicos(tipoSistema);
        }

        #region "Solicitações de serviço"

        /// <summary>
        /// When no scheduling time is given, it uses DateTime.Now.Date, which is today at midnight
        /// rather than the current time: a call at 14:30 is scheduled for 00:00 of the same day.
        /// The other defaults are empty extra keys, back office 1 and proposal 0.
        /// </summary>
        public void IncluirServico(TipoServico pTipoServico, string pLoginUsuario, string pChaveExterna, 
            string pChaveExterna2 = "", string pChaveExterna3 = "", string pChaveExterna4 = "", int pCodigoBackOffice = 1, int pNumeroProposta = 0, DateTime? pDataHoraAgendamento = null, ServicoParametros pParametrosAdicionais = null)
        {
            if (pDataHoraAgendamento == null)
                pDataHoraAgendamento = DateTime.Now.Date;

            IncluirServico(pTipoServico, pNumeroProposta, pDataHoraAgendamento.Value, 
                pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice,
                pParametrosAdicionais, pLoginUsuario);
        }

        /// <summary>
        /// Same as the full overload with no additional parameters.
        /// </summary>
        public void IncluirServico(TipoServico pTipoServico, int pNumeroProposta, DateTime pDataHoraAgendamento, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, string pLoginUsuario)
        {
            IncluirServico(pTipoServico, pNumeroProposta, pDataHoraAgendamento, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, null, pLoginUsuario);
        }

        /// <summary>
        /// Creates a request in two steps. It first makes sure no unfinished service of the same
        /// type has the same unique key, then inserts the service and stores each additional
        /// parameter under the id the dispatcher returns.
        /// </summary>
        public void IncluirServico(TipoServico pTipoServico, int pNumeroProposta, DateTime pDataHoraAgendamento, 
            string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, 
            int pCodigoBackOffice, ServicoParametros pParametrosAdicionais, string pLoginUsuario)
        {
            // Esteira_Proposta skips the duplicate check, so several open requests with the same
            // key can coexist for that type only.
            if(pTipoServico != TipoServico.Esteira_Proposta)
            {
                // The unique key is built from the four external keys plus the proposal number, so
                // two requests that differ only in proposal are not duplicates.
                var chaveUnicaServico = ServicoExtensions.GetChaveUnica(pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pNumeroProposta);
                Servicos servs = ConsultarServicosNaoFinalizados(pTipoServico);
                // If the list is null, the null-conditional chain yields a null count, and null >
                // 0 is false, so a missing list never blocks the insert.
                if ((servs?.Where(x => x.ChaveUnica() == chaveUnicaServico))?.Count() > 0)
                {
                    // The warning includes the clashing key in its text, and nothing has been
                    // written yet at this point.
                    throw new MsgWarningException("Favor aguardar. Já existe uma solicitação para o mesmo serviço com status não finalizado para a mesma chave única: " + chaveUnicaServico +".");
                }
            }

            var idServico = _dsp.IncluirServico(pTipoServico, pNumeroProposta, pDataHoraAgendamento, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pLoginUsuario);
            // A null or empty collection skips the loop. Otherwise each entry becomes one
            // IncluirParametrosServico call with its Campo and Valor, in enumeration order.
            if (pParametrosAdicionais != null && pParametrosAdicionais.Count > 0)
            {
                foreach (var dado in pParametrosAdicionais)
                {
                    IncluirParametrosServico(idServico, dado.Campo, dado.Valor); 
                }
            }
        }

        public void IncluirParametrosServico(int pIDServico, string pParametro, string pValor)
        {
            _dsp.IncluirParametrosServico(pIDServico, pParametro, pValor);
        }

        public ServicoParametros ConsultarParametrosServico(int pIDServico)
        {
            return _dsp.ConsultarParametrosServico(pIDServico);
        }

        public void IncluirServicoRetorno(int pIDServico, string pCampo, string pValor)
        {
            _dsp.IncluirServicoRetorno(pIDServico, pCampo, pValor);
        }

        /// <summary>
        /// Forwards directly with no duplicate check, unlike IncluirServico.
        /// </summary>
        public void AgendarServico(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, DateTime pDataHoraAgendamento, string pLoginUsuario)
        {
             _dsp.AgendarServico(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pDataHoraAgendamento, pLoginUsuario);
        }

        public void IniciarServico(int pIdServico, string pMensagem)
        {
             _dsp.IniciarServico(pIdServico, pMensagem);
        }

        public void FinalizarServico(int pIdServico, StatusProcessamento pStatus, string pMensagem)
        {
             _dsp.FinalizarServico(pIdServico, pStatus, pMensagem);
        }

        public void ReprocessarServico(int pIdServico)
        {
             _dsp.ReprocessarServico(pIdServico);
        }

        /// <summary>
        /// Filters by type and external keys only: proposal 0, then the remaining defaults are
        /// filled in by the next overload.
        /// </summary>
        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pStartRow, int pMaxRows)
        {
            return ConsultarServicos_ListaPaginada(pTipoServico, 0, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStartRow, pMaxRows);
        }
        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pStartRow, int pMaxRows)
        {
            // Status, both request dates, login and ordering are passed as null and the service id
            // as 0, which leaves those filters unset.
            return ConsultarServicos_ListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, null, null, null, null, 0, pStartRow, pMaxRows);
        }

        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico, int pStartRow, int pMaxRows)
        {
            return ConsultarServicos_ListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico, null, null, pStartRow, pMaxRows);
        }

        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico, string pOrdenacao, string pDirecao, int pStartRow, int pMaxRows)
        {
            // Only this overload reaches the dispatcher. pStartRow and pMaxRows select the page.
            return _dsp.ConsultarServicos_ListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico, pOrdenacao, pDirecao, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Counting mirrors the paging overloads, so a count and a page built from the same filters
        /// describe the same set.
        /// </summary>
        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            return ConsultarServicos_QtdListaPaginada(pTipoServico, 0, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4);
        }

        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            return ConsultarServicos_QtdListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, null, null, null, null, 0);
        }

        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico)
        {
            return _dsp.ConsultarServicos_QtdListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico);
        }
        /// <summary>
        /// Ordering and direction cannot change a count, so they are dropped and the call goes to
        /// the eleven-argument overload.
        /// </summary>
        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico, string pOrdenacao, string pDirecao)
        {
            return ConsultarServicos_QtdListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico);
        }

        public Servicos ConsultarServicosPendentes()
        {
            return _dsp.ConsultarServicosPendentes();
        }

        public Servicos ConsultarServicosNaoFinalizados(TipoServico pTipoServico)
        {
            return _dsp.ConsultarServicosNaoFinalizados(pTipoServico);
        }

        /// <summary>
        /// The status list lets one call match several processing states.
        /// </summary>
        public Servicos ConsultarServicosPorStatus(int pIdServ, TipoServico pTipoServico, List<StatusProcessamento> pStatusProcessamento)
        {
            return _dsp.ConsultarServicosPorStatus(pIdServ, pTipoServico, pStatusProcessamento);
        }

        public Servico ConsultarServico(int pIdServico)
        {
            return _dsp.ConsultarServico(pIdServico);
        }

        public ServicosRetorno ConsultarRetornoServico(int pIdServico)
        {
	        return _dsp.ConsultarRetornoServico(pIdServico);
        }

        /// <summary>
        /// Looks up a single return entry by service type and by one field/value pair.
        /// </summary>
        public ServicoRetorno ConsultarRetornoServico(TipoServico pTipoServico, string pCampo, string pValor)
        {
	        return _dsp.ConsultarRetornoServico(pTipoServico, pCampo, pValor);
        }

        public void ReprocessarServicoPorArquivo(int pIdArquivo)
        {
             new DispatcherServicos().ReprocessarServicoPorArquivo(pIdArquivo);
        }

        /// <summary>
        /// Consulta serviços presos há mais de N minutos.
        /// Usado pela rotina de recuperação automática.
        /// </summary>
        public Servicos ConsultarServicosPresos(IEnumerable<TipoServico> pTiposServico, int pMinutosLimite)
        {
            return _dsp.ConsultarServicosPresos(pTiposServico, pMinutosLimite);
        }

        /// <summary>
        /// Recupera um serviço preso, reagendando-o para a nova data/hora informada.
        /// Usado pela rotina de recuperação automática.
        /// </summary>
        public int RecuperarServicoPreso(int pIdServico, DateTime pDataHoraAgendamento, string pMensagem)
        {
            return _dsp.RecuperarServicoPreso(pIdServico, pDataHoraAgendamento, pMensagem);
        }

        /// <summary>
        /// Agendamento em lote para serviços presos.
        /// A data/hora do agendamento é definida pelo caller via callback (ex.: NOW, ou com jitter).
        /// </summary>
        public System.Collections.Generic.IList<ServicoPresoRecuperacao> RecuperarServicosPresos(
            System.Collections.Generic.IEnumerable<TipoServico> pTiposServico,
            int pMinutosLimite,
            System.Func<Servico, DateTime> calcularDataHoraAgendamento)
        {
            // Reads the stuck services once. The rescheduling below then works on that snapshot.
            var presos = ConsultarServicosPresos(pTiposServico, pMinutosLimite);
            var resultado = new System.Collections.Generic.List<ServicoPresoRecuperacao>();

            // Each stuck service is handled on its own. If any call throws, the services already
            // rescheduled stay rescheduled and no list is returned.
            foreach (var preso in presos)
            {
                // The callback runs once per service, so each item can get its own time, for
                // example with jitter.
                DateTime dataHora = calcularDataHoraAgendamento(preso);
                // The message records the readable status, the limit in minutes and the new time
                // as yyyy-MM-dd HH:mm:ss. With a limit of 30 it reads "... há mais de 30 min. Novo
                // agendamento: ..." followed by that time.
                string mensagem = string.Format(
                    "Recuperação automática: serviço preso em {0} há mais de {1} min. Novo agendamento: {2:yyyy-MM-dd HH:mm:ss}.",
                    TiposBack.ConverterStatusProcessamento(preso.StatusProcessamento), pMinutosLimite, dataHora);

                // The dispatcher returns an id for the rescheduled service, which is kept next to
                // the original id.
                int idNovo = RecuperarServicoPreso(preso.IDServico, dataHora, mensagem);

                resultado.Add(new ServicoPresoRecuperacao
                {
                    IDServicoOriginal = preso.IDServico,
                    IDServicoNovo = idNovo,
                    DataHoraAgendamento = dataHora
                });
            }

            // Holds one entry per stuck service found, in the order they were read, and is empty
            // when none were found.
            return resultado;
        }

        #endregion
    }
}
