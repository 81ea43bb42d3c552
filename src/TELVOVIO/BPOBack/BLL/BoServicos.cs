/*
 * Forwards the creation, lifecycle and query calls for services to DispatcherServicos, creating a
 * new dispatcher on every call, so the class keeps no state of its own. It adds logic only when a
 * service is created. The shorter IncluirServico overloads fill in defaults and pass everything to
 * the full overload. That overload refuses a request whose unique key already belongs to an
 * unfinished service of the same type, inserts the service, and then stores any extra parameters
 * under the id that the insert returned.
 */
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DML.TiposBack;
using System;
using System.Linq;

namespace TELVOVIO.BPOBack.BLL
{
    public class BoServicos
    {
        /// <summary>
        /// Convenience entry with the login moved forward and the rest optional; by default the
        /// second to fourth keys are empty, the back office is 1, the proposal is 0 and there are
        /// no extra parameters.
        /// </summary>
        public void IncluirServico(TipoServico pTipoServico, string pLoginUsuario, string pChaveExterna, string pChaveExterna2 = "", string pChaveExterna3 = "", string pChaveExterna4 = "", int pCodigoBackOffice = 1, int pNumeroProposta = 0, DateTime? pDataHoraAgendamento = null, ServicoParametros pParametrosAdicionais = null)
        {
            // A missing schedule becomes today's local date at midnight, so a call made at 15:40
            // is scheduled for 00:00 of the same day.
            if (!pDataHoraAgendamento.HasValue)
                pDataHoraAgendamento = DateTime.Now.Date;

            // The arguments are reordered to match the full overload, which takes the extra
            // parameters before the login.
            IncluirServico(pTipoServico, pNumeroProposta, pDataHoraAgendamento.Value, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pParametrosAdicionais, pLoginUsuario);
        }

        /// <summary>
        /// Passes null for the extra parameters, so only the service row is inserted; the duplicate
        /// check still runs.
        /// </summary>
        public void IncluirServico(TipoServico pTipoServico, int pNumeroProposta, DateTime pDataHoraAgendamento, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, string pLoginUsuario)
        { this.IncluirServico(pTipoServico, pNumeroProposta, pDataHoraAgendamento, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, null, pLoginUsuario); }

        public void IncluirServico(TipoServico pTipoServico, int pNumeroProposta, DateTime pDataHoraAgendamento, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, ServicoParametros pParametrosAdicionais, string pLoginUsuario)
        {
            // Esteira_Proposta requests skip the duplicate check, so several unfinished ones may
            // share a key.
            if (pTipoServico != TipoServico.Esteira_Proposta)
            {
                // The key is built from the four external keys and the proposal number; it must
                // equal what ChaveUnica() returns for a stored service, or a duplicate goes
                // unnoticed.
                string chaveUnicaServico = pChaveExterna.GetChaveUnica(pChaveExterna2, pChaveExterna3, pChaveExterna4, pNumeroProposta);
                // The null-conditional operator turns a null query result into null instead of
                // throwing; the filter is lazy and runs when Count is evaluated below.
                var servNaoFinalizados = this.ConsultarServicosNaoFinalizados(pTipoServico)
                    ?.Where(x => x.ChaveUnica() == chaveUnicaServico);

                if (servNaoFinalizados != null && servNaoFinalizados.Count() > 0)
                {
                    // Any match aborts the request before anything is written, and the message
                    // names the conflicting key.
                    throw new Exception($"Favor aguardar. Já existe uma solicitação para o mesmo serviço com status não finalizado para a mesma chave única: {chaveUnicaServico}.");
                }
            }

            // The returned id is what links the extra parameters below to this service.
            var idNovoServico = new DispatcherServicos().IncluirServico(pTipoServico, pNumeroProposta, pDataHoraAgendamento, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pLoginUsuario);

            // A null or empty set stores nothing; each pair is inserted by a separate call in
            // enumeration order, and nothing here removes the new service if one of those calls
            // throws.
            if (pParametrosAdicionais != null && pParametrosAdicionais.Count > 0)
            {
                foreach (var p in pParametrosAdicionais)
                {
                    this.IncluirParametrosServico(idNovoServico, p.Campo, p.Valor);
                }
            }
        }

        public void IncluirParametrosServico(int pIDServico, string pParametro, string pValor)
        { new DispatcherServicos().IncluirParametrosServico(pIDServico, pParametro, pValor); }

        public ServicoParametros ConsultarParametrosServico(int pIDServico)
        { return new DispatcherServicos().ConsultarParametrosServico(pIDServico); }

        public void IncluirServicoRetorno(int pIDServico, string pCampo, string pValor)
        { new DispatcherServicos().IncluirServicoRetorno(pIDServico, pCampo, pValor); }

        public void AgendarServico(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, DateTime pDataHoraAgendamento, string pLoginUsuario)
        { new DispatcherServicos().AgendarServico(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pDataHoraAgendamento, pLoginUsuario); }

        /// <summary>
        /// Starting, finishing and reprocessing all address an existing service by id and are
        /// passed straight through.
        /// </summary>
        public void IniciarServico(int pIdServico, string pMensagem)
        { new DispatcherServicos().IniciarServico(pIdServico, pMensagem); }

        public void FinalizarServico(int pIdServico, StatusProcessamento pStatus, string pMensagem)
        { new DispatcherServicos().FinalizarServico(pIdServico, pStatus, pMensagem); }

        public void ReprocessarServico(int pIdServico)
        { new DispatcherServicos().ReprocessarServico(pIdServico); }

        /// <summary>
        /// The overload without a proposal passes 0 as the proposal number; the paging bounds go
        /// through unchanged.
        /// </summary>
        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pStartRow, int pMaxRows)
        { return ConsultarServicos_ListaPaginada(pTipoServico, 0, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStartRow, pMaxRows); }

        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pStartRow, int pMaxRows)
        { return new DispatcherServicos().ConsultarServicos_ListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStartRow, pMaxRows); }

        /// <summary>
        /// Takes the same filters as the paged list but no paging bounds, and defaults the proposal
        /// to 0 in the same way.
        /// </summary>
        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        { return ConsultarServicos_QtdListaPaginada(pTipoServico, 0, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4); }

        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        { return new DispatcherServicos().ConsultarServicos_QtdListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4); }

        public Servicos ConsultarServicosPendentes()
        { return new DispatcherServicos().ConsultarServicosPendentes(); }

        /// <summary>
        /// IncluirServico also relies on this query for its duplicate check.
        /// </summary>
        public Servicos ConsultarServicosNaoFinalizados(TipoServico pTipoServico)
        { return new DispatcherServicos().ConsultarServicosNaoFinalizados(pTipoServico); }

        public Servicos ConsultarServicosPorStatus(int pIdServ, TipoServico pTipoServico, System.Collections.Generic.List<StatusProcessamento> pStatusProcessamento)
        { return new DispatcherServicos().ConsultarServicosPorStatus(pIdServ, pTipoServico, pStatusProcessamento); }

        public Servico ConsultarServico(int pIdServico)
        { return new DispatcherServicos().ConsultarServico(pIdServico); }

        public ServicosRetorno ConsultarRetornoServico(int pIdServico)
        { return new DispatcherServicos().ConsultarRetornoServico(pIdServico); }

        /// <summary>
        /// Searches by service type and a field/value pair instead of by service id, and returns a
        /// single ServicoRetorno instead of a ServicosRetorno.
        /// </summary>
        public ServicoRetorno ConsultarRetornoServico(TipoServico pTipoServico, string pCampo, string pValor)
        { return new DispatcherServicos().ConsultarRetornoServico(pTipoServico, pCampo, pValor); }
    }
}
