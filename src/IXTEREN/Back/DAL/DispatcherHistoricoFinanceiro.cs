/*
 * Reads and writes financial history codes through stored procedures, and checks whether a launch
 * code is already linked to another code. Enum arguments go out through TiposBack converters and
 * come back through the matching string overloads, so both directions must agree for a record to
 * round-trip. The insert and the update send the same six values in the same order, and the caller
 * supplies the code in both.
 */
using IXTEREN.Back.DML;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherHistoricoFinanceiro : DispatcherBaseJD
    {
        const string PROC_HISTFIN_LISTA = "JD_SP_HISTFIN_LISTA";
        const string PROC_HISTFIN_CONSULTA_CODIGO = "JD_SP_HISTFIN_CONSULTA_CODIGO";
        const string PROC_HISTFIN_INCLUIR = "JD_SP_HISTFIN_INCLUIR";
        const string PROC_HISTFIN_ALTERAR = "JD_SP_HISTFIN_ALTERAR";
        const string PROC_HISTFIN_CRITICA_COD_LANC = "JD_SP_HISTFIN_CRITICA_COD_LANC_V1";

        public HistoricoFinanceiro ConsultarHistoricoFinanceiro(int pCodigoHistorico)
        {
            HistoricoFinanceiro historico = null;

            var parameters = new object[] { pCodigoHistorico };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_HISTFIN_CONSULTA_CODIGO, ref parameters);

            // No row for the code gives null; otherwise only the first row is read.
            if (oDados.Tables[0].Rows.Count > 0)
            {
                historico = PreencherDataSetHistoricoFinanceiro(oDados.Tables[0].Rows[0]);
            }

            return historico;
        }

        /// <summary>
        /// Returns an empty collection, not null, when nothing matches.
        /// </summary>
        public HistoricosFinanceiro ConsultarListaHistoricoFinanceiro(TiposBack.TipoSituacao pSituacao, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro)
        {
            var historicos = new HistoricosFinanceiro();

            // Both filters are converted before sending: the situation first, then the history
            // type.
            var parameters = new object[] { TiposBack.ConverterTipoSituacao(pSituacao), TiposBack.ConverterTipoHistoricoFinanceiro(pTipoHistoricoFinanceiro) };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_HISTFIN_LISTA, ref parameters);

            foreach (DataRow dr in oDados.Tables[0].Rows)
            {
                historicos.Add(PreencherDataSetHistoricoFinanceiro(dr));
            }

            return historicos;
        }

        public void IncluirHistoricoFinanceiro(int pCodigo, string pDescricao, TiposBack.TipoSituacao pStatus, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            var parameters = new object[] { pCodigo, pDescricao, TiposBack.ConverterTipoSituacao(pStatus), TiposBack.ConverterTipoHistoricoFinanceiro(pTipoHistoricoFinanceiro), TiposBack.ConverterTipoHistoricoLiberacao(pTipoHistoricoLiberacao), pCodigoHistoricoLancamento };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_HISTFIN_INCLUIR, ref parameters);
        }

        public void AlterarHistoricoFinanceiro(int pCodigo, string pDescricao, TiposBack.TipoSituacao pStatus, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            // Same array layout as the insert; the code in the first slot selects the record to
            // change.
            var parameters = new object[] { pCodigo, pDescricao, TiposBack.ConverterTipoSituacao(pStatus), TiposBack.ConverterTipoHistoricoFinanceiro(pTipoHistoricoFinanceiro), TiposBack.ConverterTipoHistoricoLiberacao(pTipoHistoricoLiberacao), pCodigoHistoricoLancamento };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_HISTFIN_ALTERAR, ref parameters);
        }

        private HistoricoFinanceiro PreencherDataSetHistoricoFinanceiro(DataRow dr)
        {
            // Status is true only when HFATIVA equals Constantes.CondicaoSim, so any other text,
            // including the empty string from DBNull, reads as false. The two integer columns
            // throw InvalidCastException on DBNull.
            return new HistoricoFinanceiro
            {
                Codigo = Convert.ToInt32(dr["HFCODMOV"]),
                Descricao = Convert.ToString(dr["HFDESCR"]),
                Status = Convert.ToString(dr["HFATIVA"]) == Constantes.CondicaoSim,
                TipoEntradaSaida = TiposBack.ConverterTipoHistoricoFinanceiro(Convert.ToString(dr["HFTPES"])),
                TipoHistoricoLiberacao = TiposBack.ConverterTipoHistoricoLiberacao(Convert.ToString(dr["HFDOCUM"])),
                CodigoHFLancamento = Convert.ToInt32(dr["HFCODMOVLNC"])
            };
        }

        /// <summary>
        /// Critica para verificar se o código passado de histórico financeiro para lançamento, não está cadastrado em outro código de histórico financeiro.
        /// </summary>
        /// <param name="pCodHistFinCadastro">Código do Histórico Financeiro utilizado para o cadastro</param>
        /// <param name="pCodHistFinCriticar">Código do Histórico Financeiro Lançamento a ser criticado</param>
        /// <returns></returns>
        public bool HistFinJaExisteEmOutroCodLancamento(int pCodHistFinCadastro, int pCodHistFinCriticar)
        {
            // The argument order is the registering code first, then the launch code being
            // checked.
            var parameters = new object[] { pCodHistFinCadastro, pCodHistFinCriticar };

            DataSet dados = AcessoTabelasIXTEREN.ObterRegistros(PROC_HISTFIN_CRITICA_COD_LANC, ref parameters);

            // Any returned row counts as a clash, whatever its columns hold, while a null DataSet
            // or one with no tables gives false.
            return (dados != null && dados.Tables.Count > 0 && dados.Tables[0].Rows.Count > 0);
        }
    }
}
