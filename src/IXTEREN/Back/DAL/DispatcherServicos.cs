using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using IXTEREN.Util;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Padrao.DML;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Data access for asynchronous services, whose parameters and results all pass through stored
    /// procedures reached via AcessoTabelasIXTEREN.
    /// </summary>
    internal class DispatcherServicos : DispatcherBaseJD
    {
        #region Propriedades JD
        /// <summary>
        /// Procedure names are versioned; the positional value arrays below must match the
        /// parameter list of the exact version named here.
        /// </summary>
        private const string PROC_SERVICOS_INCLUIR = "JD_SP_SERVICOS_INCLUIR_V2";
        private const string PROC_SERVICOS_PARAMETROS_INCLUIR = "JD_SP_SERVICOS_PARAMETROS_INCLUIR";
        private const string PROC_SERVICOS_PARAMETROS_CONSULTAR = "JD_SP_SERVICOS_PARAMETROS_CONSULTAR";
        private const string PROC_SERVICOS_RETORNO_INCLUIR = "JD_SP_SERVICOS_RETORNO_INCLUIR";
        private const string PROC_SERVICOS_RETORNO_CONSULTAR = "JD_SP_SERVICOS_RETORNO_CONSULTAR";
        private const string PROC_SERVICOS_RETORNO_CONSULTAR_DETALHE = "JD_SP_SERVICOS_RETORNO_CONSULTAR_DETALHE";
        private const string PROC_SERVICOS_AGENDAR = "JD_SP_SERVICOS_AGENDAR_V2";
        private const string PROC_SERVICOS_CONSULTA_PENDENTE = "JD_SP_SERVICOS_CONSULTA_PENDENTE_V3";
        private const string PROC_SERVICOS_CONSULTA_NAOFINALIZADOS = "JD_SP_SERVICOS_CONSULTA_NAOFINALIZADOS";
        private const string PROC_SERVICOS_CONSULTA_PORSTATUS = "JD_SP_SERVICOS_CONSULTA_PORSTATUS";
        private const string PROC_SERVICOS_CONSULTAR_ID = "JD_SP_SERVICOS_CONSULTAR_ID";
        private const string PROC_SERVICOS_INICIAR = "JD_SP_SERVICOS_INICIAR";
        private const string PROC_SERVICOS_FINALIZAR = "JD_SP_SERVICOS_FINALIZAR";
        private const string PROC_SERVICOS_REPROCESSAR = "JD_SP_SERVICOS_REPROCESSAR";
        private const string PROC_SERVICOS_CONSULTA_PAG = "JD_SP_SERVICOS_CONSULTA_PAG_V7";
        private const string PROC_SERVICOS_REPROCESSAR_POR_ARQUIVO = "IXTEREN_SP_SERVICOS_REPROCESSAR_POR_ARQUIVO_V1";
        private const string PROC_SERVICOS_CONSULTA_PRESOS = "JD_SP_SERVICOS_CONSULTA_PRESOS_V2";
        private const string PROC_SERVICOS_RECUPERAR_PRESO = "JD_SP_SERVICOS_RECUPERAR_PRESO_V2";
        #endregion

        #region Construtores JD
        /// <summary>
        /// With this constructor _tipoSistema keeps its default value, so NomeUDLSistema picks
        /// whatever that default maps to.
        /// </summary>
        public DispatcherServicos()
        {
        }

        public DispatcherServicos(TiposSistema tiposSistema) : base(tiposSistema)
        {
        }
        #endregion

        #region Métodos JD
        /// <summary>
        /// Excecuta a procedure responsável por incluir o serviço asssíncrono na base, e retornar o id desse serviço incluido.
        /// </summary>
        /// <param name="pTipoServico">O serviço a ser incluído.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço será ligado.</param>
        /// <param name="pDataHoraAgendamento">A data e hora que o serviço será processado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pCodigoBackOffice">O código do Back Office que foi utilizada para chamar o serviço.</param>
        /// <param name="pLoginUsuario">O login do usuário que solicitou o serviço.</param>
        /// <returns>Retorna o id do serviço incluido na base.</returns>
        public int IncluirServico(TiposBack.TipoServico pTipoServico, int pNumeroProposta, DateTime pDataHoraAgendamento, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, string pLoginUsuario)
        {
            // The four arrays are parallel: the name, value, type and direction at index i
            // describe one parameter, so all four must change together.
            var parameters = new string[] { "@TPSERV", "@NRPROP", "@DTHRAGEN", "@CHVEXT", "@CHVEXT2", "@CHVEXT3", "@CHVEXT4", "@CODBACK", "@LOGIN", "@DATAEHORA", "@IDSERV" };
            // The trailing 0 only reserves the slot for the output @IDSERV; keys and login are
            // trimmed, and a null stays null because of the ?. operator.
            var values = new object[] { TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta, pDataHoraAgendamento, pChaveExterna?.Trim(), pChaveExterna2?.Trim(), pChaveExterna3?.Trim(), pChaveExterna4?.Trim(), pCodigoBackOffice, pLoginUsuario?.Trim(), DateTime.Now, 0 };
            var dbType = new DbType[] { DbType.Int32, DbType.Int32, DbType.DateTime, DbType.String, DbType.String, DbType.String, DbType.String, DbType.Int32, DbType.String, DbType.DateTime, DbType.Int32 };
            var direction = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Output };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_INCLUIR, parameters, ref values, dbType, direction);
            // The output parameter is written back into the last slot of values, so @IDSERV must
            // stay the last entry in all four arrays.
            return Convert.ToInt32(values[values.Length - 1]);
        }

        /// <summary>
        /// Stores one field/value pair per call; a service with several parameters needs one call
        /// for each.
        /// </summary>
        public void IncluirParametrosServico(int pIDServico, string pParametro, string pValor)
        {
            var parameters = new string[] { "@IDSERV", "@CAMPO", "@VALOR"  };
            var values = new object[] { pIDServico, pParametro, pValor };
            var dbType = new DbType[] { DbType.Int32, DbType.String, DbType.String };
            var direction = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_PARAMETROS_INCLUIR, parameters, ref values, dbType, direction);
        }

        /// <summary>
        /// Returns an empty collection, never null, when the service has no parameters.
        /// </summary>
        public ServicoParametros ConsultarParametrosServico(int pIDServico)
        {
            var values = new object[] { pIDServico };
            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_PARAMETROS_CONSULTAR, ref values);

            var servicoParametros = new ServicoParametros();

            // Only the first table of the result set is read.
            for (var i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                servicoParametros.Add(new ServicoParametro()
                {
                    IDServico = Convert.ToInt32(result.Tables[0].Rows[i]["SPIDSERV"]),
                    Campo = Convert.ToString(result.Tables[0].Rows[i]["SPCAMPO"]),
                    Valor = Convert.ToString(result.Tables[0].Rows[i]["SPVALOR"])
                });
            }

            return servicoParametros;
        }

        /// <summary>
        /// Values are passed by position with no names, so their order must match the procedure's
        /// parameters.
        /// </summary>
        public void IncluirServicoRetorno(int pIDServico, string pCampo, string pValor)
        {
            var values = new object[] { pIDServico, pCampo, pValor };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_RETORNO_INCLUIR, ref values);
        }

        /// <summary>
        /// Executa a procedure responsável por agendar o serviço gerando a notificação para que o serviço seja processado dentro da data e hora informada.
        /// </summary>
        /// <param name="pTipoServico">O serviço a ser incluído.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço será ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pCodigoBackOffice">O código do Back Office que foi utilizada para chamar o serviço.</param>
        /// <param name="pDataHoraAgendamento">A data e hora que o serviço será processado.</param>
        /// <param name="pLoginUsuario">O login do usuário que solicitou o serviço.</param>
        public void AgendarServico(TiposBack.TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, DateTime pDataHoraAgendamento, string pLoginUsuario)
        {
            // Unlike IncluirServico, the keys and login are not trimmed here, and no id is
            // returned.
            var values = new object[] { TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pDataHoraAgendamento, pLoginUsuario, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_AGENDAR, ref values);
        }

        /// <summary>
        /// Executa a procedure responsável por iniciar o serviço na base, tirando o serviço da fila de entrada e adicionando-o no processamento.
        /// </summary>
        /// <param name="pIdServico">O id do serviço de entrada que foi recebido na criação do mesmo.</param>
        public void IniciarServico(int pIdServico, string pMensagem)
        {
            // DateTime.Now is the local clock of the application server, not the database's clock.
            var values = new object[] { pIdServico, pMensagem, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_INICIAR, ref values);
        }

        /// <summary>
        /// Executa a procedure responsável por finalizar o serviço na base, tirando o serviço da fila de processamento e disponibilizando a resposta do mesmo para utilização.
        /// </summary>
        /// <param name="pIdServico">O id do serviço de entrada que foi recebido na criação do mesmo.</param>
        /// <param name="pStatus">O status da finalização do serviço.</param>
        /// <param name="pMensagem">A mensagem de finalização de retorno do serviço.</param>
        public void FinalizarServico(int pIdServico, StatusProcessamento pStatus, string pMensagem)
        {
            // The enum is converted to the code stored in the database before it is sent.
            var values = new object[] { pIdServico, ConverterStatusProcessamento(pStatus), pMensagem, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_FINALIZAR, ref values);
        }

        /// <summary>
        /// Executa a procedure responsável por reprocessar um serviço na base.
        /// </summary>
        /// <param name="pIdServico">O id do serviço.</param>
        public void ReprocessarServico(int pIdServico)
        {
            var values = new object[] { pIdServico, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_REPROCESSAR, ref values);
        }

        #region Consultar

        /// <summary>
        /// Executa a procedure responsável por buscar os serviços na base.
        /// </summary>
        /// <param name="pTipoServico">O tipo de serviço a ser consultado.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço está ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pStartRow">Registro inicial a buscar.</param>
        /// <param name="pMaxRows">Quantidade dos registros a buscar.</param>
        public DML.Servicos ConsultarServicos_ListaPaginada(TiposBack.TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pStartRow, int pMaxRows)
        {
            // Applies no filter on status, dates, login or id; an id of 0 appears to mean no
            // filter.
            return ConsultarServicos_ListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, null, null, null, null, 0, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Executa a procedure responsável por buscar os serviços na base.
        /// </summary>
        /// <param name="pTipoServico">O tipo de serviço a ser consultado.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço está ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pStatus">O status do serviço.</param>
        /// <param name="pDataSolicitacaoInicio">O inicio da pesquisa por Data.</param>
        /// <param name="pDataSolicitacaoFim">O fim da pesquisa por Data.</param>
        /// <param name="pLoginUsuario">O login do usuário que incluiu o serviço.</param>
        /// <param name="pIdServico">A id do serviço.</param>
        /// <param name="pStartRow">Registro inicial a buscar.</param>
        /// <param name="pMaxRows">Quantidade dos registros a buscar.</param>
        public DML.Servicos ConsultarServicos_ListaPaginada(TiposBack.TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico, int pStartRow, int pMaxRows)
        {
            // Leaves the ordering to the procedure by sending a null field and direction.
            return ConsultarServicos_ListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico, null, null, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Executa a procedure responsável por buscar os serviços na base.
        /// </summary>
        /// <param name="pTipoServico">O tipo de serviço a ser consultado.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço está ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pStatus">O status do serviço.</param>
        /// <param name="pDataSolicitacaoInicio">O inicio da pesquisa por Data.</param>
        /// <param name="pDataSolicitacaoFim">O fim da pesquisa por Data.</param>
        /// <param name="pLoginUsuario">O login do usuário que incluiu o serviço.</param>
        /// <param name="pIdServico">O ID do serviço.</param>
        /// <param name="pOrdenacao">O Campo que será ordenado</param>
        /// <param name="pDirecao">A Direção da ordenação</param>
        /// <param name="pStartRow">Registro inicial a buscar.</param>
        /// <param name="pMaxRows">Quantidade dos registros a buscar.</param>
        public DML.Servicos ConsultarServicos_ListaPaginada(TiposBack.TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico, string pOrdenacao, string pDirecao, int pStartRow, int pMaxRows)
        {
            // "N" makes the procedure return rows; the count overload below sends "S" to the same
            // procedure.
            var values = MontarParametrosConsultaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico, pOrdenacao, pDirecao, "N", pStartRow, pMaxRows);
            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_CONSULTA_PAG, ref values);

            var retorno = new DML.Servicos();
            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                retorno.Add(PreencherDataSetServico(result.Tables[0].Rows[i]));
            }

            return retorno;
        }

        /// <summary>
        /// Executa a procedure responsável por consultar a quantidade de registros contidas na tabela Serviços.
        /// </summary>
        /// <param name="pTipoServico">O tipo de serviço a ser consultado.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço está ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <returns>A quantidade de registros relacionados aos filtros informados na tabela serviços.</returns>
        public int ConsultarServicos_QtdListaPaginada(TiposBack.TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            return ConsultarServicos_QtdListaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, null, null, null, null, 0);
        }

        /// <summary>
        /// Executa a procedure responsável por consultar a quantidade de registros contidas na tabela Serviços.
        /// </summary>
        /// <param name="pTipoServico">O tipo de serviço a ser consultado.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço está ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pStatus">O status do serviço.</param>
        /// <param name="pDataSolicitacaoInicio">O inicio da pesquisa por Data.</param>
        /// <param name="pDataSolicitacaoFim">O fim da pesquisa por Data.</param>
        /// <param name="pLoginUsuario">O login do usuário que incluiu o serviço.</param>
        /// <param name="pIdServico">A id do serviço.</param>
        /// <returns>A quantidade de registros relacionados aos filtros informados na tabela serviços.</returns>
        public int ConsultarServicos_QtdListaPaginada(TiposBack.TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pStatus, DateTime? pDataSolicitacaoInicio, DateTime? pDataSolicitacaoFim, string pLoginUsuario, int pIdServico)
        {
            var values = MontarParametrosConsultaPaginada(pTipoServico, pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pStatus, pDataSolicitacaoInicio, pDataSolicitacaoFim, pLoginUsuario, pIdServico, null, null, "S", 0, 0);
            // Count mode reads no rows; the total comes back through the last slot of values, the
            // trailing 0 added in MontarParametrosConsultaPaginada.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_CONSULTA_PAG, ref values);

            // Both calls must keep that trailing slot, or the count will be read from the wrong
            // position.
            return Convert.ToInt32(values[values.Length - 1]);
        }

        #region Métodos auxiliares

        /// <summary>
        /// Monta os parâmetros da procedure de consulta paginada de serviços.
        /// </summary>
        /// <param name="pTipoServico">O tipo de serviço a ser consultado.</param>
        /// <param name="pNumeroProposta">O número da proposta a qual o serviço está ligado.</param>
        /// <param name="pChaveExterna">Chave de Conexão.</param>
        /// <param name="pChaveExterna2">Chave de Conexão.</param>
        /// <param name="pChaveExterna3">Chave de Conexão.</param>
        /// <param name="pChaveExterna4">Chave de Conexão.</param>
        /// <param name="pStatus">O status do serviço.</param>
        /// <param name="pDataSolicitacaoInicio">O inicio da pesquisa por Data.</param>
        /// <param name="pDataSolicitacaoFim">O fim da pesquisa por Data.</param>
        /// <param name="pLoginUsuario">O login do usuário que incluiu o serviço.</param>
        /// <param name="pIdServico">A id do serviço.</param>        
        /// <param name="pOrdenacao">O Campo que será ordenado.</param>
        /// <param name="pDirecao">A Direção da ordenação.</param>
        /// <param name="pReqQtd">S/N do SP para determinar se é para pegar a contagem de registros, ou os dados de retorno.</param>
        /// <param name="pStartRow">O registro inicial para a pesquisa.</param>
        /// <param name="pMaxRows">A quantidade máxima de registros a ser retornada por pesquisa.</param>
        /// <returns>A lista de parametros para executar a procedure: JD_SP_SERVICOS_CONSULTA_PAG.</returns>
        private object[] MontarParametrosConsultaPaginada(
            IXTEREN.Back.DML.TiposBack.TipoServico pTipoServico, 
            int pNumeroProposta, 
            string pChaveExterna,
            string pChaveExterna2, 
            string pChaveExterna3, 
            string pChaveExterna4, 
            string pStatus, 
            DateTime? pDataSolicitacaoInicio, 
            DateTime? pDataSolicitacaoFim,
            string pLoginUsuario, 
            int pIdServico,
            string pOrdenacao, 
            string pDirecao, 
            string pReqQtd, 
            int pStartRow, 
            int pMaxRows)
        {
            // Blank strings become null and then DBNull. The direction is normalized: any case of
            // "ASC" becomes "ASC", any other non-blank text becomes "DESC", and a blank one
            // becomes null; for example "asc " becomes "ASC" and "x" becomes "DESC". Order: type,
            // proposal, keys 1-4, status, start date, end date, login, id, ordering, direction,
            // reqQtd, startRow, maxRows, then the output slot.
            return TratarValoresNulos(new object[] {TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta,
                pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, string.IsNullOrWhiteSpace(pStatus) ?
                null : pStatus.Trim(), pDataSolicitacaoInicio, pDataSolicitacaoFim, string.IsNullOrWhiteSpace(pLoginUsuario)
                ? null : pLoginUsuario.Trim(), pIdServico, string.IsNullOrWhiteSpace(pOrdenacao) ? null : pOrdenacao.Trim(),
                string.Equals(pDirecao?.Trim(), "ASC", StringComparison.OrdinalIgnoreCase) ? "ASC" : (string.IsNullOrWhiteSpace(pDirecao) ?
                null : "DESC"), pReqQtd, pStartRow, pMaxRows, 0});

        }
        #endregion

        /// <summary>
        /// Executa a procedure responsável por buscar o serviço na base, a partir do id recebido no parametro e seus parametros e retorno.
        /// </summary>
        /// <param name="pIdServico">O id do serviço criado na execução do mesmo.</param>
        /// <returns>Retorna o serviço referente ao parametro passado.</returns>
        public DML.Servico ConsultarServico(int pIdServico)
        {
            // Returns null when no row exists; when several rows come back, only the first is
            // used.
            var values = new object[] { pIdServico };

            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_CONSULTAR_ID, ref values);

            DML.Servico servico = null;

            if (result.Tables[0].Rows.Count > 0)
            {
                servico = PreencherDataSetServico(result.Tables[0].Rows[0]);
                // Making a second round trip to load the results means the lookup is not atomic
                // with the first read.
                servico.DadosRetorno = ConsultarRetornoServico(pIdServico);
            }

            return servico;
        }

        public DML.ServicosRetorno ConsultarRetornoServico(int pIdServico)
        {
            var values = new object[] { pIdServico };
            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_RETORNO_CONSULTAR, ref values);

            var servicoRetorno = new DML.ServicosRetorno();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                servicoRetorno.Add(new ServicoRetorno()
                {
                    IDServico = Convert.ToInt32(row["SRIDSERV"]),
                    Sequencial = Convert.ToInt32(row["SRNRSEQ"]),
                    Campo = Convert.ToString(row["SRCAMPO"]),
                    Valor = Convert.ToString(row["SRVALOR"])
                });
            }

            return servicoRetorno;
        }

        /// <summary>
        /// When several rows match, the last one wins; with no rows, an empty object is returned
        /// rather than null.
        /// </summary>
        public DML.ServicoRetorno ConsultarRetornoServico(TipoServico pTipoServico, string pCampo, string pValor)
        {
            var values = new object[] { ConverterTipoServico(pTipoServico), pCampo, pValor };
            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_RETORNO_CONSULTAR_DETALHE, ref values);

            var servicoRetorno = new DML.ServicoRetorno();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                servicoRetorno.IDServico = Convert.ToInt32(row["SRIDSERV"]);
                servicoRetorno.Sequencial = Convert.ToInt32(row["SRNRSEQ"]);
                servicoRetorno.Campo = Convert.ToString(row["SRCAMPO"]);
                servicoRetorno.Valor = Convert.ToString(row["SRVALOR"]);
            }

            return servicoRetorno;
        }

        /// <summary>
        /// Executa a procedure responsável por buscar os serviços pendentes.
        /// </summary>
        /// <returns>Retorna os serviços pendentes.</returns>
        public DML.Servicos ConsultarServicosPendentes()
        {
            // The machine name goes to the procedure so it can tell which host is asking for
            // pending services.
            var values = new object[] {DateTime.Now, Environment.MachineName};

            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_CONSULTA_PENDENTE, ref values);

            var retorno = new DML.Servicos();
            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                retorno.Add(PreencherDataSetServico(result.Tables[0].Rows[i]));
            }

            return retorno;
        }

        /// <summary>
        /// Executa a procedure responsável por buscar os último serviços criados que ainda não foram finalizados.
        /// </summary>
        /// <param name="pTipoServico">O serviço a ser pesquisado.</param>
        /// <returns>Retorna os serviços não processados.</returns>
        public DML.Servicos ConsultarServicosNaoFinalizados(TiposBack.TipoServico pTipoServico)
        {
            var parameters = new string[] { "@TPSERV" };
            var values = new object[] { TiposBack.ConverterTipoServico(pTipoServico) };
            var dbType = new DbType[] { DbType.Int32 };
            var direction = new ParameterDirection[] { ParameterDirection.Input };

            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_CONSULTA_NAOFINALIZADOS, parameters, ref values, dbType, direction);

            var retorno = new DML.Servicos();
            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                retorno.Add(PreencherDataSetServico(result.Tables[0].Rows[i]));
            }

            return retorno;
        }

        /// <summary>
        /// Executa a procedure responsável por buscar os serviços de acordo com os status que foram passados como parâmetros.
        /// </summary>
        /// <param name="pIdServ">O ID do serviço.</param>
        /// <param name="pTipoServico">Determina o tipo de serviço a ser buscado.</param>
        /// <param name="pStatusProcessamento">Lista de status a serem pesquisado.</param>
        /// <returns>Retorna os serviços encontrados.</returns>
        public DML.Servicos ConsultarServicosPorStatus(int pIdServ, TiposBack.TipoServico pTipoServico, List<TiposBack.StatusProcessamento> pStatusProcessamento)
        {
            // The statuses are joined with a trailing ';', for example "A;B;"; an empty list sends
            // an empty string.
            var status = string.Empty;
            foreach (var _status in pStatusProcessamento)
            {
                status = status + _status.ToDefaultValue() + ";";
            }

            var parameters = new string[] { "@IDSERV", "@TPSERV", "@STATUS" };
            var values = new object[] { pIdServ, TiposBack.ConverterTipoServico(pTipoServico), status };
            var dbType = new DbType[] { DbType.Int32, DbType.Int32, DbType.String };
            var direction = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input };

            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_CONSULTA_PORSTATUS, parameters, ref values, dbType, direction);

            var retorno = new DML.Servicos();
            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                retorno.Add(PreencherDataSetServico(result.Tables[0].Rows[i]));
            }

            return retorno;
        }

        #region métodos para preencher os DataSets

        /// <summary>
        /// Convert.ToDateTime throws if a date column holds DBNull, so every date column read here
        /// must be non-null in each procedure that feeds this mapper.
        /// </summary>
        private DML.Servico PreencherDataSetServico(DataRow dr)
        {
            return new DML.Servico()
            {
                IDServico = Convert.ToInt32(dr["SEIDSERV"]),
                StatusProcessamento = ConverterStatusProcessamento(Convert.ToString(dr["SESTATUS"])),
                Mensagem = Convert.ToString(dr["SEMENSAGEM"]),
                DataHoraSolicitacao = Convert.ToDateTime(dr["SEDTHRSOL"]),
                TipoServico = TiposBack.ConverterTipoServico(Convert.ToInt32(dr["SETPSERV"])),
                NumeroProposta = Convert.ToInt32(dr["SENRPROP"]),
                DataHoraAgendamento = Convert.ToDateTime(dr["SEDTHRAGEN"]),
                DataHoraInicio = Convert.ToDateTime(dr["SEDTHRINI"]),
                DataHoraFim = Convert.ToDateTime(dr["SEDTHRFIM"]),
                ChaveExterna = Convert.ToString(dr["SECHVEXT"]),
                ChaveExterna2 = Convert.ToString(dr["SECHVEXT2"]),
                ChaveExterna3 = Convert.ToString(dr["SECHVEXT3"]),
                ChaveExterna4 = Convert.ToString(dr["SECHVEXT4"]),
                CodigoBackOffice = Convert.ToInt32(dr["SECODBACK"]),
                LoginUsuario = Convert.ToString(dr["SELOGIN"])
            };
        }

        #endregion

        /// <summary>
        /// Executa a procedure responsável por reprocessar os serviços ligados a um arquivo.
        /// </summary>
        /// <param name="pIdArquivo">O id do arquivo.</param>
        public void ReprocessarServicoPorArquivo(int pIdArquivo)
        {
            var values = new object[] { pIdArquivo, DateTime.Now };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_REPROCESSAR_POR_ARQUIVO, ref values);
        }

        /// <summary>
        /// Executa a procedure responsável por buscar serviços presos pelo tempo estabelecido no parâmetro 'pMinutosLimite' e pelo tipo de serviço, joga o mesmo no statusProcessamento de erro e retorna a lista de serviços usados.
        /// </summary>
        /// <returns>Retorna os serviços presos.</returns>
        /// <param name="pTiposServico">O serviço que será utilizado para a busca de serviços presos.</param>
        /// <param name="pMinutosLimite">O tempo permitido para execução dos serviços.</param>
        public DML.Servicos ConsultarServicosPresos(IEnumerable<TiposBack.TipoServico> pTiposServico, int pMinutosLimite)
        {
            // Codes are joined with ';' and no trailing separator, for example "1;4". An empty
            // sequence gives "", and a null sequence throws.
            string tipos = string.Join(";", pTiposServico.Select(ts => TiposBack.ConverterTipoServico(ts)));
            var values = new object[] { tipos, pMinutosLimite, DateTime.Now};

            // Per the summary, the procedure also moves the stuck services to an error status, so
            // this is not a read-only query.
            var result = AcessoTabelasIXTEREN.ObterRegistros(PROC_SERVICOS_CONSULTA_PRESOS, ref values);

            var retorno = new DML.Servicos();

            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                retorno.Add(PreencherDataSetServico(result.Tables[0].Rows[i]));
            }

            return retorno;
        }

        /// <summary>
        /// Executa a procedure responsável por recuperar um serviço preso, gerando uma nova cópia do mesmo.
        /// </summary>
        /// <param name="pIdServico">O id do serviço preso.</param>
        /// <param name="pDataHoraAgendamento">DateTime da nova cópia do serviço.</param>
        /// <param name="pMensagem">Mensagem a ser atribuída à nova cópia do serviço.</param>
        /// <returns>Retorna o id da nova cópia do serviço.</returns>
        public int RecuperarServicoPreso(int pIdServico, DateTime pDataHoraAgendamento, string pMensagem)
        {
            // As in IncluirServico, @IDSERV_NOVO must stay last so that the new id can be read
            // from values' last slot.
            var parameters = new string[] { "@IDSERV", "@DTHRAGEN", "@MENSAGEM", "@DATAEHORA", "@IDSERV_NOVO" };
            var values = new object[] { pIdServico, pDataHoraAgendamento, pMensagem, DateTime.Now, 0 };
            var dbType = new DbType[] { DbType.Int32, DbType.DateTime, DbType.String, DbType.DateTime, DbType.Int32 };
            var direction = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Output };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_SERVICOS_RECUPERAR_PRESO, parameters, ref values, dbType, direction);
            return Convert.ToInt32(values[values.Length - 1]);
        }
        #endregion
        #endregion Métodos
    }
}
