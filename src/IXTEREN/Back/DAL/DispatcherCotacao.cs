/*
 * Reads and writes quotation rows for an index code through four fixed procedures, sending
 * positional object arrays by ref to AcessoTabelasIXTEREN. Both read methods map rows through
 * PreencherDataSetCotacao, and both write methods send the same six-value layout ending in the
 * current time.
 */
using System;
using IXTEREN.Back.DML;
using System.Data;
using IXTEREN.Dados;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Classe responsável por executar as procedures de cotação diretamente utilizando o AcessoTabelasIXTEREN.
    /// </summary>
    internal class DispatcherCotacao : DispatcherBaseJD
    {
        private const string PROC_COTACAO_CONSULTA = "JD_SP_COTACAO_CONSULTA";
        private const string PROC_COTACAO_CONSULTA_LISTA = "JD_SP_COTACAO_CONSULTA_LISTA";
        private const string PROC_COTACAO_INCLUIR = "JD_SP_COTACAO_INCLUIR";
        private const string PROC_COTACAO_ALTERAR = "JD_SP_COTACAO_ALTERAR";
        public Back.DML.Cotacao ConsultarCotacao(int pCodigoIndexador, DateTime pDataValidade)
        {
            // Stays null unless a row is found, so callers get null, not an empty object, when no
            // quotation matches the index and date.
            Back.DML.Cotacao itemRetorno = null;
            Object[] valores = { pCodigoIndexador, pDataValidade };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_COTACAO_CONSULTA, ref valores);
            if (dsRetorno != null && dsRetorno.Tables.Count > 0 && dsRetorno.Tables[0].Rows.Count > 0)
            {
                // Only the first row is mapped, and any further rows the procedure returns are
                // ignored.
                itemRetorno = PreencherDataSetCotacao(dsRetorno.Tables[0].Rows[0]);
            }
            return itemRetorno;
        }

        public Back.DML.Cotacoes ConsultarListaCotacao(int pCodigoIndexador)
        {
            // The result is null when the DataSet is null or has no tables, but an empty Cotacoes
            // when the first table exists with zero rows, so callers must handle both cases.
            Back.DML.Cotacoes itensRetorno = null;
            Object[] valores = { pCodigoIndexador };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_COTACAO_CONSULTA_LISTA, ref valores);
            if (dsRetorno != null && dsRetorno.Tables.Count > 0)
            {
                itensRetorno = new Cotacoes();
                foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                {
                    itensRetorno.Add(PreencherDataSetCotacao(dr));
                }
            }
            return itensRetorno;
        }

        public void IncluirCotacao(Cotacao pCotacao)
        {
            // The values follow Cotacao's fields, then DateTime.Now from the local clock as the
            // last argument. IncluirCotacao and AlterarCotacao build identical arrays and differ
            // only in the procedure they call.
            Object[] valores = { pCotacao.CodigoIndexador, pCotacao.DataValidade, pCotacao.DataInicio, pCotacao.Taxa, pCotacao.ValorAcumulado,
                                    DateTime.Now};
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_COTACAO_INCLUIR, ref valores);
        }

        public void AlterarCotacao(Cotacao pCotacao)
        {
            Object[] valores = { pCotacao.CodigoIndexador, pCotacao.DataValidade, pCotacao.DataInicio, pCotacao.Taxa, pCotacao.ValorAcumulado,
                                    DateTime.Now};
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_COTACAO_ALTERAR, ref valores);
        }

        /// <summary>
        /// Every column is read by a fixed name through Convert with no presence check, so all six
        /// columns must exist in the row and hold non-null values for the mapping to succeed.
        /// </summary>
        private Back.DML.Cotacao PreencherDataSetCotacao(DataRow pDr)
        {
            return new Back.DML.Cotacao()
            {
                CodigoIndexador = Convert.ToInt32(pDr["CMCODIND"]),
                DataValidade = Convert.ToDateTime(pDr["CMVALIDADE"]),
                DataInicio = Convert.ToDateTime(pDr["CMINICIO"]),
                Taxa = Convert.ToDouble(pDr["CMTX"]),
                ValorAcumulado = Convert.ToDouble(pDr["CMCOTACAO"]),
                DataDeCadastro = Convert.ToDateTime(pDr["CMDTCAD"])
            };
        }
    }
}
