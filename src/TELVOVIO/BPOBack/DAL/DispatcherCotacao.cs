/*
 * Reads and writes indexer quotes, each a rate and an accumulated value per indexer code and
 * validity date, through four stored procedures. PreencherDataSetCotacao is the one place that
 * turns a row into a Cotacao, for both the single query and the list query. Insert and update send
 * the same six values, and the last of them is the current local time.
 */
using System;
using System.Data;
using IXTEREN.Util.Dados;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCotacao : DispatcherBaseJD
    {
        private const string PROC_COTACAO_CONSULTA = "JD_SP_COTACAO_CONSULTA";
        private const string PROC_COTACAO_CONSULTA_LISTA = "JD_SP_COTACAO_CONSULTA_LISTA";
        private const string PROC_COTACAO_INCLUIR = "JD_SP_COTACAO_INCLUIR";
        private const string PROC_COTACAO_ALTERAR = "JD_SP_COTACAO_ALTERAR";

        public Cotacao ConsultarCotacao(int pCodigoIndexador, DateTime pDataValidade)
        {
            // Null when nothing matches the indexer code and validity date; when something does,
            // only the first returned row is mapped.
            Cotacao ret = null;
            object[] parametros = new object[] { pCodigoIndexador, pDataValidade };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_COTACAO_CONSULTA, ref parametros);
                             
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = PreencherDataSetCotacao(ds.Tables[0].Rows[0]);
            }

            return ret;
        }

        public Cotacoes ConsultarListaCotacao(int pCodigoIndexador)
        {
            // Null when there is no DataSet or no table, but an empty Cotacoes when the table
            // exists with no rows, so callers can see two different "nothing found" results.
            Cotacoes ret = null;
            object[] parametros = new object[] { pCodigoIndexador };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_COTACAO_CONSULTA_LISTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0)
            {
                ret = new Cotacoes();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ret.Add(PreencherDataSetCotacao(dr));
                }
                
            }

            return ret;
        }

        public void IncluirCotacao(Cotacao pCotacao)
        {
            object[] parametros = new object[] { 
                pCotacao.CodigoIndexador,
                pCotacao.DataValidade,
                pCotacao.DataInicio,
                pCotacao.Taxa,
                pCotacao.ValorAcumulado,
                DateTime.Now
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_COTACAO_INCLUIR, ref parametros);
        }

        public void AlterarCotacao(Cotacao pCotacao)
        {
            // Uses the same field order as IncluirCotacao: the indexer code and validity date are
            // sent along with the values, and DateTime.Now is stamped on every update.
            object[] parametros = new object[] { 
                pCotacao.CodigoIndexador,
                pCotacao.DataValidade,
                pCotacao.DataInicio,
                pCotacao.Taxa,
                pCotacao.ValorAcumulado,
                DateTime.Now
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_COTACAO_ALTERAR, ref parametros);
        }

        /// <summary>
        /// CMTX and CMCOTACAO are read as double, so their precision follows that type; a DBNull in
        /// any of the six columns makes Convert throw.
        /// </summary>
        private Cotacao PreencherDataSetCotacao(DataRow pDr)
        {
            Cotacao cot = new Cotacao();

            cot.CodigoIndexador = Convert.ToInt32(pDr["CMCODIND"]);
            cot.DataValidade = Convert.ToDateTime(pDr["CMVALIDADE"]);
            cot.DataInicio = Convert.ToDateTime(pDr["CMINICIO"]);
            cot.Taxa = Convert.ToDouble(pDr["CMTX"]);
            cot.ValorAcumulado = Convert.ToDouble(pDr["CMCOTACAO"]);
            cot.DataDeCadastro = Convert.ToDateTime(pDr["CMDTCAD"]);

            return cot;
        }
    }
}
