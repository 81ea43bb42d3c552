/*
 * Reads and writes reconciliation data for agreements through five stored procedures named by the
 * constants below. Each public method packs its arguments into an ordered object array, passes
 * that array through the inherited TratarValoresNulos, then hands it by ref to
 * AcessoTabelasIXTEREN, either to execute a command or to fetch a DataSet. The read methods map
 * the first table's rows into DML objects and take each column only when the row has it, so a
 * result set without a column yields a default value for that property. The calls do not depend on
 * each other, and this class adds no state of its own besides the procedure names.
 */
using IXTEREN.Dados;
using IXTEREN.Util.DAL;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Classe responsável por executar os métodos de conciliação diretamente usando os métodos de AcessoTabelasIXTEREN
    /// </summary>
    internal class DispatcherConvenioConciliacao : DispatcherBaseJD
    {
        /// <summary>
        /// Each procedure name is used by exactly one method below and is sent verbatim, so a
        /// rename here must match the database object it calls.
        /// </summary>
        private const string PROC_CONSULTA_CONVENIOS_ATIVOS = "IXTEREN_BACK_CONV_CONC_CONSULTA_ATIVOS_V1";
        private const string PROC_PREENCHER_DASHBOARD_CONCILIACAO = "IXTEREN_BACK_CONV_CONC_CARGA_DASHBOARD_V1";
        private const string PROC_CONSULTA_REMESSAS_PENDENTES = "IXTEREN_BACK_CONV_CONC_SEL_REM_PEND_V1";
        private const string PROC_ATUALIZA_STATUS_REMESSA = "IXTEREN_BACK_CONV_UPD_STATUS_REM_V1";
        private const string PROC_INSERIR_OCORRENCIA_CONCILIACAO = "IXTEREN_BACK_CONV_INC_OCORRENCIA_V1";


        /// <summary>
        /// Chama o serviço para preencher o dashboard de acompanhamento da conciliação para determinados parâmetros
        /// </summary>
        /// <param name="pIdConvenioConciliacao"></param>
        /// <param name="pAnoReferencia"></param>
        /// <param name="pMesReferencia"></param>
        /// <param name="pDataReferencia"></param>
        /// <param name="pInicioVigencia"></param>
        /// <param name="pFimVigencia"></param>
        /// <param name="pDataRemessa"></param>
        public void EfetuarCargaDashboardConciliacao(int pIdConvenioConciliacao, int pAnoReferencia, int pMesReferencia, DateTime pDataReferencia, DateTime pInicioVigencia, DateTime pFimVigencia, DateTime pDataRemessa)
        {
            // The seven values are positional: the call receives them in this order, not by
            // parameter name, so inserting or swapping an entry shifts every later argument.
            object[] objValores = new object[] { pIdConvenioConciliacao, pAnoReferencia, pMesReferencia, pDataReferencia, pInicioVigencia,
                pFimVigencia, pDataRemessa };

            // The array is replaced by what the inherited TratarValoresNulos returns, and that
            // result, not the original array, is what gets sent.
            objValores = TratarValoresNulos(objValores);

            // Runs as a command and reads no result back; because the array goes by ref,
            // objValores may refer to a different array afterwards, and this method ignores it.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_PREENCHER_DASHBOARD_CONCILIACAO, ref objValores);
        }

        public List<DML.ConvenioConciliacao> ObterConveniosAtivos(DateTime pDataReferencia)
        {
            // Created before the query so that every exit path returns a list and never null.
            List<DML.ConvenioConciliacao> listaRetorno = new List<DML.ConvenioConciliacao>();

            object[] objValores = new object[] { pDataReferencia };

            objValores = TratarValoresNulos(objValores);

            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTA_CONVENIOS_ATIVOS, ref objValores);

            // A null DataSet, a DataSet with no tables and a first table with no rows all give the
            // same empty list; only the first table is ever read.
            if (dsRetorno == null || dsRetorno.Tables.Count == 0 || dsRetorno.Tables[0].Rows.Count == 0)
            {
                return listaRetorno;
            }

            foreach (DataRow row in dsRetorno.Tables[0].Rows)
            {
                // Each property is read only when ExisteCampo finds the column; otherwise it falls
                // back to 0, DateTime.MinValue, string.Empty or false. AtualizadoEm and the two
                // vigência dates are cast to DateTime? so that a missing column gives null instead
                // of MinValue; for example, a row without DataVigenciaFim yields a convênio whose
                // DataVigenciaFim is null.
                DML.ConvenioConciliacao convenioConciliacao = new DML.ConvenioConciliacao
                {
                    Id = row.ExisteCampo("Id") ? row.FieldToInt("Id") : 0,
                    CriadoEm = row.ExisteCampo("CriadoEm") ? row.FieldToDateTime("CriadoEm") : DateTime.MinValue,
                    AtualizadoEm = row.ExisteCampo("AtualizadoEm") ? (DateTime?)row.FieldToDateTime("AtualizadoEm") : null,
                    Codigo = row.ExisteCampo("Codigo") ? row.FieldToString("Codigo") : string.Empty,
                    Nome = row.ExisteCampo("Nome") ? row.FieldToString("Nome") : string.Empty,
                    Descricao = row.ExisteCampo("Descricao") ? row.FieldToString("Descricao") : string.Empty,
                    DiasCorridosAposDataCorte = row.ExisteCampo("DiasCorridosAposDataCorte") ? row.FieldToInt("DiasCorridosAposDataCorte") : 0,
                    UtilizaRemessaConsignacao = row.ExisteCampo("UtilizaRemessaConsignacao") ? row.FieldToBoolean("UtilizaRemessaConsignacao") : false,
                    Sequencial = row.ExisteCampo("Sequencial") ? row.FieldToInt("Sequencial") : 0,
                    DataVigenciaInicio = row.ExisteCampo("DataVigenciaInicio") ? (DateTime?)row.FieldToDateTime("DataVigenciaInicio") : null,
                    DataVigenciaFim = row.ExisteCampo("DataVigenciaFim") ? (DateTime?)row.FieldToDateTime("DataVigenciaFim") : null,
                    DiaCorte = row.ExisteCampo("DiaCorte") ? row.FieldToInt("DiaCorte") : 0,
                    Layout = row.ExisteCampo("Layout") ? row.FieldToString("Layout") : string.Empty
                };

                listaRetorno.Add(convenioConciliacao);
            }

            return listaRetorno;
        }

        public List<DML.RemessaConciliacao> ObterRemessasPendentes(int pIdConvenioConciliacao, DateTime pDataReferencia)
        {
            // Same positional packing as the other methods: the convênio id comes first and the
            // reference date second.
            object[] parametros = { pIdConvenioConciliacao, pDataReferencia };

            parametros = TratarValoresNulos(parametros);

            var ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTA_REMESSAS_PENDENTES, ref parametros);

            List<DML.RemessaConciliacao> retorno = new List<DML.RemessaConciliacao>();

            // Mirrors ObterConveniosAtivos, so a missing DataSet, missing tables or an empty first
            // table return an empty list.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return retorno;
            }

            foreach (DataRow item in ds.Tables[0].Rows)
            {
                // The per-row mapping lives in ConverterDataRowEmRemessaConciliacao, which keeps
                // the column rules for remessas in one place.
                retorno.Add(ConverterDataRowEmRemessaConciliacao(item));
            }

            return retorno;
        }

        public void AtualizarStatusRemessa(int pIdConvenio, DateTime pDataAtualizacao, int pStatusRemessa, int pIdArquivo)
        {
            // The status travels as a plain int, and nothing here checks its range, so callers
            // must pass the integer the procedure expects.
            object[] parametros = { pIdConvenio, pDataAtualizacao, pStatusRemessa, pIdArquivo };

            parametros = TratarValoresNulos(parametros);

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ATUALIZA_STATUS_REMESSA, ref parametros);

        }

        public void InserirOcorrenciaConciliacao(int pIdConvenio, DateTime pDataOcorrencia, int pTipoOcorrencia, string pTextoOcorrencia)
        {
            // The occurrence text is the only string argument among this class's commands, and it
            // goes through TratarValoresNulos with the other values.
            object[] parametros = { pIdConvenio, pDataOcorrencia, pTipoOcorrencia, pTextoOcorrencia };

            parametros = TratarValoresNulos(parametros);

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_INSERIR_OCORRENCIA_CONCILIACAO, ref parametros);
        }

        /// <summary>
        /// Builds one RemessaConciliacao from a row, using the same rule of reading a column when
        /// present and defaulting otherwise. ArquivoRemessaId and ServicoId are cast to int? so
        /// that a missing column leaves them null, whereas the other ints become 0 and the dates
        /// become DateTime.MinValue.
        /// </summary>
        private DML.RemessaConciliacao ConverterDataRowEmRemessaConciliacao(DataRow dr)
        {
            // Status falls back to StatusRemessa.Pendente when the column is absent and also
            // passes Pendente's integer as the second argument of FieldToInt. The int is then cast
            // to the enum, and C# accepts that cast even for a value that matches no named member.
            // ValorTotalPagamentos defaults to 0.
            return new DML.RemessaConciliacao
            {
                AnoReferencia = dr.ExisteCampo("AnoReferencia") ? dr.FieldToInt("AnoReferencia") : 0,
                ArquivoRemessaId = dr.ExisteCampo("ArquivoRemessaId") ? (int?)dr.FieldToInt("ArquivoRemessaId") : null,
                ConvenioId = dr.ExisteCampo("ConvenioId") ? dr.FieldToInt("ConvenioId") : 0,
                CriadoEm = dr.ExisteCampo("CriadoEm") ? dr.FieldToDateTime("CriadoEm") : DateTime.MinValue,
                DataRemessa = dr.ExisteCampo("DataRemessa") ? dr.FieldToDateTime("DataRemessa") : DateTime.MinValue,
                DiaCorte = dr.ExisteCampo("DiaCorte") ? dr.FieldToInt("DiaCorte") : 0,
                DiaVigenciaFinal = dr.ExisteCampo("DiaVigenciaFinal") ? dr.FieldToDateTime("DiaVigenciaFinal") : DateTime.MinValue,
                DiaVigenciaInicial = dr.ExisteCampo("DiaVigenciaInicial") ? dr.FieldToDateTime("DiaVigenciaInicial") : DateTime.MinValue,
                Id = dr.ExisteCampo("Id") ? dr.FieldToInt("Id") : 0,
                IdConvenioConciliacao = dr.ExisteCampo("IdConvenioConciliacao") ? dr.FieldToInt("IdConvenioConciliacao") : 0,
                Layout = dr.ExisteCampo("Layout") ? dr.FieldToString("Layout") : string.Empty,
                MesReferencia = dr.ExisteCampo("MesReferencia") ? dr.FieldToInt("MesReferencia") : 0,
                QuantidadeEmpregadores = dr.ExisteCampo("QuantidadeEmpregadores") ? dr.FieldToInt("QuantidadeEmpregadores") : 0,
                QuantidadeParcelas = dr.ExisteCampo("QuantidadeParcelas") ? dr.FieldToInt("QuantidadeParcelas") : 0,
                ServicoId = dr.ExisteCampo("ServicoId") ? (int?)dr.FieldToInt("ServicoId") : null,
                Status = dr.ExisteCampo("Status") ? (DML.StatusRemessa)dr.FieldToInt("Status", (int)DML.StatusRemessa.Pendente) : DML.StatusRemessa.Pendente,
                ValorTotalPagamentos = dr.ExisteCampo("ValorTotalPagamentos") ? dr.FieldToDouble("ValorTotalPagamentos") : 0
            };
        }
    }
}
