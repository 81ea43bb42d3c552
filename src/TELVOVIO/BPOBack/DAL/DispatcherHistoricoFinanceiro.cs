/*
 * Manages financial history codes through stored procedures. TiposBack converts enums to procedure
 * codes on the way in and converts codes back to enums on the way out. Single and list queries
 * share PreencherDataSetHistoricoFinanceiro for row mapping, and insert and update send the same
 * six values in the same order. HistFinJaExisteEmOutroCodLancamento is a separate check that
 * reports whether its procedure returned any row.
 */
using System;
using System.Data;

using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherHistoricoFinanceiro : DispatcherBaseJD
    {
        private const string PROC_HISTFIN_LISTA = "JD_SP_HISTFIN_LISTA";
        private const string PROC_HISTFIN_CONSULTA_CODIGO = "JD_SP_HISTFIN_CONSULTA_CODIGO";
        private const string PROC_HISTFIN_INCLUIR = "JD_SP_HISTFIN_INCLUIR";
        private const string PROC_HISTFIN_ALTERAR = "JD_SP_HISTFIN_ALTERAR";
        private const string PROC_HISTFIN_CRITICA_COD_LANC = "JD_SP_HISTFIN_CRITICA_COD_LANC_V1";

        #region Construtor
        public DispatcherHistoricoFinanceiro() { }
        #endregion


        #region Métodos Públicos
        public HistoricoFinanceiro ConsultarHistoricoFinanceiro(Int32 pCodigoHistorico)
        {
            // Stays null when the first table has no row for the code; only the first row is read.
            HistoricoFinanceiro oHistoricoFinanceiro = null;
            object[] lstParametros = new object[] { pCodigoHistorico };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_HISTFIN_CONSULTA_CODIGO, ref lstParametros);

            if (dsResultado.Tables[0].Rows.Count > 0)
            {
                oHistoricoFinanceiro = this.PreencherDataSetHistoricoFinanceiro(dsResultado.Tables[0].Rows[0]);
            }
            return oHistoricoFinanceiro;
        }

        public HistoricosFinanceiro ConsultarListaHistoricoFinanceiro(TiposBack.TipoSituacao pSituacao, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro)
        {
            HistoricosFinanceiro listaHistoricoFinanceiro = new HistoricosFinanceiro();
            // Both filters are converted to their procedure codes, so the list is narrowed by
            // situation and by history type.
            object[] lstParametros = new object[] { TiposBack.ConverterTipoSituacao(pSituacao),TiposBack.ConverterTipoHistoricoFinanceiro(pTipoHistoricoFinanceiro) };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_HISTFIN_LISTA, ref lstParametros);

            foreach (DataRow dr in dsResultado.Tables[0].Rows)
            {
                listaHistoricoFinanceiro.Add(this.PreencherDataSetHistoricoFinanceiro(dr));
            }
            return listaHistoricoFinanceiro;
        }

        public void IncluirHistoricoFinanceiro(Int32 pCodigo, String pDescricao, TiposBack.TipoSituacao pStatus, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            // Order: code, description, situation code, history type code, release type code,
            // launch history code. The procedure receives these by position, so reordering this
            // array assigns values to the wrong parameters without any error here.
            object[] lstParametros = new object[] { pCodigo, pDescricao, TiposBack.ConverterTipoSituacao(pStatus), TiposBack.ConverterTipoHistoricoFinanceiro(pTipoHistoricoFinanceiro), TiposBack.ConverterTipoHistoricoLiberacao(pTipoHistoricoLiberacao), pCodigoHistoricoLancamento };
            AcessoTabelasJD.ExecutarRequisicao(PROC_HISTFIN_INCLUIR, ref lstParametros);

        }

        public void AlterarHistoricoFinanceiro(Int32 pCodigo, String pDescricao, TiposBack.TipoSituacao pStatus, TiposBack.TipoHistoricoFinanceiro pTipoHistoricoFinanceiro, TiposBack.TipoHistoricoLiberacao pTipoHistoricoLiberacao, int pCodigoHistoricoLancamento)
        {
            // Same six values in the same order as the insert; the code selects the row to change.
            object[] lstParametros = new object[] { pCodigo, pDescricao, TiposBack.ConverterTipoSituacao(pStatus), TiposBack.ConverterTipoHistoricoFinanceiro(pTipoHistoricoFinanceiro), TiposBack.ConverterTipoHistoricoLiberacao(pTipoHistoricoLiberacao), pCodigoHistoricoLancamento };
            AcessoTabelasJD.ExecutarRequisicao(PROC_HISTFIN_ALTERAR, ref lstParametros);
        }

        #endregion



        #region Métodos Privados
        private HistoricoFinanceiro PreencherDataSetHistoricoFinanceiro(DataRow dr)
        {
            // Status is true only when HFATIVA equals Constantes.CondicaoSim; any other text,
            // including the empty string that DBNull becomes, gives false. The two type columns go
            // through the string overloads of the TiposBack converters. HFCODMOV and HFCODMOVLNC
            // throw on DBNull because Convert.ToInt32 rejects it.
            return new HistoricoFinanceiro()
            {
                Codigo = Convert.ToInt32(dr["HFCODMOV"]),
                Descricao = Convert.ToString(dr["HFDESCR"]),
                Status = Convert.ToString(dr["HFATIVA"]) == IXTEREN.Util.Constantes.CondicaoSim,
                TipoEntradaSaida = TiposBack.ConverterTipoHistoricoFinanceiro(Convert.ToString(dr["HFTPES"])),
                TipoHistoricoLiberacao = TiposBack.ConverterTipoHistoricoLiberacao(Convert.ToString(dr["HFDOCUM"])),
                CodigoHFLancamento = Convert.ToInt32(dr["HFCODMOVLNC"])
            };
        }

        public Boolean HistFinJaExisteEmOutroCodLancamento(int pCodHistFinCadastro, int pCodHistFinCriticar)
        {
            // Sends the code being registered, then the code to check against.
            object[] vParam = new object[] { pCodHistFinCadastro, pCodHistFinCriticar };
            DataSet outroCadLancamentoExistente = AcessoTabelasJD.ObterRegistros(PROC_HISTFIN_CRITICA_COD_LANC, ref vParam);

            // True when the first table has at least one row; an empty first table or a DataSet
            // with no tables gives false.
            return (outroCadLancamentoExistente != null & outroCadLancamentoExistente.Tables.Count > 0 && outroCadLancamentoExistente.Tables[0].Rows.Count > 0);
        }
        #endregion
    }
}
