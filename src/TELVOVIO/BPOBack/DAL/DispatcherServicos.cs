/*
 * Data access for services, their parameters and their return values, all through stored
 * procedures run on the base class's AcessoTabelasJD. Calls come in two styles. Where an output
 * parameter or explicit typing is needed, parallel arrays carry parameter names, DbTypes, values
 * and directions. Elsewhere, plain value arrays are sent, and their element order has to match the
 * procedure. The write methods for start, finish and reprocess take a service ID and stamp
 * DateTime.Now. Every service query maps its rows through PreencherDataSetServico, so all of them
 * depend on the same column set.
 */
using IXTEREN.Util.Tipos;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DML.Exceptions;
using TELVOVIO.BPOBack.DML.TiposBack;
using System;
using System.Collections.Generic;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    class DispatcherServicos : DispatcherBaseJD
    {
        #region TabelasServicos
        private const string PROC_SERVICOS_INCLUIR = "JD_SP_SERVICOS_INCLUIR_V2";
        private const string PROC_SERVICOS_PARAMETROS_INCLUIR = "JD_SP_SERVICOS_PARAMETROS_INCLUIR";
        private const string PROC_SERVICOS_PARAMETROS_CONSULTAR = "JD_SP_SERVICOS_PARAMETROS_CONSULTAR";
        private const string PROC_SERVICOS_RETORNO_INCLUIR = "JD_SP_SERVICOS_RETORNO_INCLUIR";
        private const string PROC_SERVICOS_RETORNO_CONSULTAR = "JD_SP_SERVICOS_RETORNO_CONSULTAR";
        private const string PROC_SERVICOS_RETORNO_CONSULTAR_DETALHE = "JD_SP_SERVICOS_RETORNO_CONSULTAR_DETALHE";
        private const string PROC_SERVICOS_AGENDAR = "JD_SP_SERVICOS_AGENDAR_V2";
        private const string PROC_SERVICOS_CONSULTA_PENDENTE = "JD_SP_SERVICOS_CONSULTA_PENDENTE_V2";
        private const string PROC_SERVICOS_CONSULTA_NAOFINALIZADOS = "JD_SP_SERVICOS_CONSULTA_NAOFINALIZADOS";
        private const string PROC_SERVICOS_CONSULTA_PORSTATUS = "JD_SP_SERVICOS_CONSULTA_PORSTATUS";
        private const string PROC_SERVICOS_CONSULTAR_ID = "JD_SP_SERVICOS_CONSULTAR_ID";
        private const string PROC_SERVICOS_INICIAR = "JD_SP_SERVICOS_INICIAR";
        private const string PROC_SERVICOS_FINALIZAR = "JD_SP_SERVICOS_FINALIZAR";
        private const string PROC_SERVICOS_REPROCESSAR = "JD_SP_SERVICOS_REPROCESSAR";
        private const string PROC_SERVICOS_CONSULTA_PAG = "JD_SP_SERVICOS_CONSULTA_PAG_V5";
        #endregion

        #region Servicos
        public int IncluirServico(TipoServico pTipoServico, int pNumeroProposta, DateTime pDataHoraAgendamento, string pChaveExterna, string pChaveExterna2,
            string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, string pLoginUsuario)
        {
            // The four arrays are parallel by index and all eleven entries long. Adding or
            // reordering a parameter means changing every array at the same position.
            string[] nomesParametros = new string[11] { "@TPSERV", "@NRPROP", "@DTHRAGEN", "@CHVEXT", "@CHVEXT2", "@CHVEXT3", "@CHVEXT4", "@CODBACK", "@LOGIN", "@DATAEHORA", "@IDSERV" };
            // Keys and login are trimmed with ?., so a null stays null instead of throwing. The
            // trailing 0 only fills the output slot for @IDSERV, and DateTime.Now is the local
            // time of the machine running this code.
            object[] valores = {TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta, pDataHoraAgendamento, pChaveExterna?.Trim(), pChaveExterna2?.Trim(),
                pChaveExterna3?.Trim(), pChaveExterna4?.Trim(), pCodigoBackOffice, pLoginUsuario?.Trim(), DateTime.Now, 0};
            DbType[] types = new DbType[11] { DbType.Int32, DbType.Int32, DbType.DateTime,
                DbType.String, DbType.String, DbType.String, DbType.String, DbType.Int32, DbType.String, DbType.DateTime, DbType.Int32 };
            ParameterDirection[] direction = new ParameterDirection[11] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input,
                ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input,
                ParameterDirection.Input, ParameterDirection.Output};

            // Goes through ExecuteCmdSemValidacao, where the direction array marks @IDSERV as the
            // one output.
            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_INCLUIR, nomesParametros, ref valores, types, direction);

            // After the call, the output value of @IDSERV sits in the last slot of valores, so it
            // must stay the final parameter.
            return Convert.ToInt32(valores[valores.Length - 1]);
        }

        public void IncluirParametrosServico(int pIDServico, string pParametro, string pValor)
        {
            string[] nomesParametros = new string[3] { "@IDSERV", "@CAMPO", "@VALOR" };
            // Unlike IncluirServico, the field name and value are sent untrimmed.
            object[] valores = {pIDServico, pParametro, pValor};
            DbType[] types = new DbType[3] { DbType.Int32, DbType.String, DbType.String };
            ParameterDirection[] direction = new ParameterDirection[3] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input };
            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_PARAMETROS_INCLUIR, nomesParametros, ref valores, types, direction);
        }

        public ServicoParametros ConsultarParametrosServico(int pIDServico)
        {
            object[] valores = {pIDServico };
            // Only the first result table is read. A service with no parameters yields an empty
            // list, not null.
            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_PARAMETROS_CONSULTAR, ref valores);

            ServicoParametros liParam = new ServicoParametros();

            for (int i = 0; i < dsThis.Tables[0].Rows.Count; i++)
            {
                ServicoParametro reParam = new ServicoParametro()
                {
                    IDServico = Convert.ToInt32(dsThis.Tables[0].Rows[i]["SPIDSERV"]),
                    Campo = Convert.ToString(dsThis.Tables[0].Rows[i]["SPCAMPO"]),
                    Valor = Convert.ToString(dsThis.Tables[0].Rows[i]["SPVALOR"])

                };

                liParam.Add(reParam);
            }

            return liParam;
        }

        public void IncluirServicoRetorno(int pIDServico, string pCampo, string pValor)
        {
            // This overload sends values without names or types, so the array order must match the
            // procedure's parameters.
            object[] valores = { pIDServico, pCampo, pValor };

            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_RETORNO_INCLUIR, ref valores);
        }

        #endregion

        #region Agendamento
        public void AgendarServico(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna, string pChaveExterna2,
            string pChaveExterna3, string pChaveExterna4, int pCodigoBackOffice, DateTime pDataHoraAgendamento, string pLoginUsuario)
        {
            // Keys and login are not trimmed here, and no service ID comes back, unlike
            // IncluirServico. DateTime.Now goes in the last position.
            object[] valores = {TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4, pCodigoBackOffice, pDataHoraAgendamento, pLoginUsuario, DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_AGENDAR, ref valores);
        }

        public void IniciarServico(int pIdServico, string pMensagem)
        {
            // As in FinalizarServico and ReprocessarServico, the timestamp comes from DateTime.Now
            // rather than from the caller.
            object[] valores = { pIdServico, pMensagem, DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_INICIAR, ref valores);
        }

        public void FinalizarServico(int pIdServico, StatusProcessamento pStatus, string pMensagem)
        {
            // The status enum is converted through TiposBack before it reaches the procedure.
            object[] valores = { pIdServico, TiposBack.ConverterStatusProcessamento(pStatus), pMensagem, DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_FINALIZAR, ref valores);
        }

        public void ReprocessarServico(int pIdServico)
        {
            object[] valores = { pIdServico, DateTime.Now};

            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_REPROCESSAR, ref valores);
        }

        #region ListaPaginada
        public Servicos ConsultarServicos_ListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna,
            string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, int pStartRow, int pMaxRows)
        {
            // This row query sends the "N" flag with the paging values. The count method sends "S"
            // with zero paging values to the same procedure, and the trailing 0 fills the slot it
            // reads.
            object[] valores = { TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4,
                                "N", pStartRow, pMaxRows, 0 };

            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_CONSULTA_PAG, ref valores);

            Servicos liServico = new Servicos();

            for (int x = 0; x < dsThis.Tables[0].Rows.Count; x++)
            {
                // Each row becomes a Servico through PreencherDataSetServico, and an empty page
                // returns an empty list.
                liServico.Add(PreencherDataSetServico(dsThis.Tables[0].Rows[x]));
            }

            return liServico;
        }

        /// <summary>
        /// Counts services for the same filters as ConsultarServicos_ListaPaginada, so both must
        /// receive identical filter values for pages and totals to agree.
        /// </summary>
        public int ConsultarServicos_QtdListaPaginada(TipoServico pTipoServico, int pNumeroProposta, string pChaveExterna,
            string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            object[] valores = { TiposBack.ConverterTipoServico(pTipoServico), pNumeroProposta, pChaveExterna, pChaveExterna2, pChaveExterna3, pChaveExterna4,
                                "S", 0, 0, 0 };

            // Runs the procedure as a command rather than a data-set query, then reads the total
            // from the last slot of valores. That slot must therefore be written back through the
            // ref array.
            AcessoTabelasJD.ExecutarRequisicao(PROC_SERVICOS_CONSULTA_PAG, ref valores);

            return Convert.ToInt32(valores[valores.Length - 1]);
        }

        public Servico ConsultarServico(int pIdServico)
        {
            object[] valores = { pIdServico };

            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_CONSULTAR_ID, ref valores);

            // Stays null when the ID matches no row. Only the first row is mapped, even if more
            // are returned.
            Servico liServico = null;

            if (dsThis.Tables[0].Rows.Count > 0)
            {
                liServico = PreencherDataSetServico(dsThis.Tables[0].Rows[0]);

                // A second procedure call fills the return fields, so one lookup costs two
                // database calls.
                liServico.DadosRetorno = ConsultarRetornoServico(pIdServico);
            }

            return liServico;
        }

        public ServicosRetorno ConsultarRetornoServico(int pIdServico)
        {
            object[] valores = { pIdServico };

            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_RETORNO_CONSULTAR, ref valores);

            ServicosRetorno liRetorno = new ServicosRetorno();

            // Builds one ServicoRetorno per row, and no rows gives an empty collection.
            foreach (DataRow dr in dsThis.Tables[0].Rows)
            {
                ServicoRetorno reRetorno = new ServicoRetorno()
                {
                    IDServico = Convert.ToInt32(dr["SRIDSERV"]),
                    Sequencial = Convert.ToInt32(dr["SRNRSEQ"]),
                    Campo = Convert.ToString(dr["SRCAMPO"]),
                    Valor = Convert.ToString(dr["SRVALOR"])
                };
                liRetorno.Add(reRetorno);
            }

            return liRetorno;
        }

        public ServicoRetorno ConsultarRetornoServico(TipoServico pTipoServico, string pCampo, string pValor)
        {
            object[] valores = { TiposBack.ConverterTipoServico(pTipoServico), pCampo, pValor };

            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_RETORNO_CONSULTAR_DETALHE, ref valores);

            // A single object is reused across rows, so each row overwrites the one before and the
            // final row wins. For example, rows with SRNRSEQ 1 and 2 leave Sequencial at 2. With
            // no rows, the result is a default ServicoRetorno, not null.
            ServicoRetorno liRetorno = new ServicoRetorno();

            foreach (DataRow dr in dsThis.Tables[0].Rows)
            {
                liRetorno.IDServico = Convert.ToInt32(dr["SRIDSERV"]);
                liRetorno.Sequencial = Convert.ToInt32(dr["SRNRSEQ"]);
                liRetorno.Campo = Convert.ToString(dr["SRCAMPO"]);
                liRetorno.Valor = Convert.ToString(dr["SRVALOR"]);
            }

            return liRetorno;
        }

        #endregion

        public Servicos ConsultarServicosPendentes()
        {
            // The current local time is sent as the only argument.
            object[] valores = { DateTime.Now };

            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_CONSULTA_PENDENTE, ref valores);

            Servicos liServico = new Servicos();

            for (int x = 0; x < dsThis.Tables[0].Rows.Count; x++)
            {
                liServico.Add(PreencherDataSetServico(dsThis.Tables[0].Rows[x]));
            }

            return liServico;
        }

        public Servicos ConsultarServicosNaoFinalizados(TipoServico pTipoServico)
        {
            // Uses the named, typed overload, which reaches GetDataSetSemValidacao rather than
            // GetDataSet.
            string[] nomesParametros = new string[] { "@TPSERV" };
            object[] valores = { TiposBack.ConverterTipoServico(pTipoServico) };
            DbType[] types = new DbType[] { DbType.Int32 };
            ParameterDirection[] direction = new ParameterDirection[] { ParameterDirection.Input };

            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_CONSULTA_NAOFINALIZADOS, nomesParametros, ref valores, types, direction);

            Servicos liServico = new Servicos();

            for (int x = 0; x < dsThis.Tables[0].Rows.Count; x++)
            {
                liServico.Add(PreencherDataSetServico(dsThis.Tables[0].Rows[x]));
            }

            return liServico;
        }

        public Servicos ConsultarServicosPorStatus(int pIdServ, TipoServico pTipoServico, List<StatusProcessamento> pStatusProcessamento)
        {
            // A semicolon follows every status, so two entries with default values A and B give
            // "A;B;". An empty list sends an empty string, and a null list throws at the foreach.
            string statusProcessamento = string.Empty;

            foreach (StatusProcessamento eTipo in pStatusProcessamento)
            {
                statusProcessamento += eTipo.ToDefaultValue() + ";";
            }

            string[] nomesParametros = new string[] { "@IDSERV", "@TPSERV", "@STATUS" };
            object[] valores = { pIdServ, TiposBack.ConverterTipoServico(pTipoServico), statusProcessamento };
            DbType[] types = new DbType[] { DbType.Int32, DbType.Int32, DbType.String };
            ParameterDirection[] direction = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input, ParameterDirection.Input };

            // The named overload binds @STATUS by name and types it as a string.
            DataSet dsThis = AcessoTabelasJD.ObterRegistros(PROC_SERVICOS_CONSULTA_PORSTATUS, nomesParametros, ref valores, types, direction);

            Servicos liServico = new Servicos();

            for (int x = 0; x < dsThis.Tables[0].Rows.Count; x++)
            {
                liServico.Add(PreencherDataSetServico(dsThis.Tables[0].Rows[x]));
            }

            return liServico;
        }

        /// <summary>
        /// Every service query above relies on this column mapping. Convert.ToString turns DBNull
        /// into an empty string, but Convert.ToInt32 and Convert.ToDateTime throw on DBNull. The
        /// ID, type, proposal and back-office code columns and all four date columns, including
        /// start and end, must therefore come back non-null.
        /// </summary>
        private Servico PreencherDataSetServico(DataRow dr)
        {
            return new Servico()
            {
                IDServico = Convert.ToInt32(dr["SEIDSERV"]),
                StatusProcessamento = TiposBack.ConverterStatusProcessamento(Convert.ToString(dr["SESTATUS"])),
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
    }
}
