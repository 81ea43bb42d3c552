/*
 * Reads and rewrites the list that pairs payment type codes with financial history numbers, all
 * through stored procedures. Consultar calls the query procedure with no arguments and maps each
 * row of the first result table into the list. Alterar calls the delete procedure with no
 * arguments first, then the insert procedure once per item of the list passed in.
 */
using System;
using System.Data;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherParametrosHistFinQI : DispatcherBaseJD
    {
        //Consultas, Inclusões e Alterações
        private const string PROC_CONSULTAR_PARAMETROSHISTFINQI = "JD_SP_PARAMETROS_HISTFINQI_CONSULTAR";
        private const string PROC_INCLUIR_PARAMETROSHISTFINQI = "JD_SP_PARAMETROS_HISTFINQI_INCLUIR";
        private const string PROC_EXCLUIR_PARAMETROSHISTFINQI = "JD_SP_PARAMETROS_HISTFINQI_EXCLUIR";

        // +----------------+
        // |  CONSTRUTORES  |
        // +----------------+
        #region Construtores

        public DispatcherParametrosHistFinQI()
        {
        }
        #endregion

        // +-----------+
        // |  MÉTODOS  |
        // +-----------+
        #region Métodos

        public ParametrosHistFinQILista Consultar()
        {
            object[] lstParametros = new object[0];
            DataSet Ds = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_PARAMETROSHISTFINQI, ref lstParametros);
            ParametrosHistFinQILista Parametros = new ParametrosHistFinQILista();
            // Checking Tables.Count first avoids an index error when no result set comes back;
            // either empty case returns an empty list, not null.
            if (Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow DR in Ds.Tables[0].Rows)
                {
                    Parametros.Add(new ParametrosHistFinQI()
                    {
                        TipoPagamento = Convert.ToString(DR["PHTIPOPGTO"]),
                        HistoricoFinanceiro = Convert.ToInt32(DR["PHHISTFIN"])
                    });
                }
            }
            return Parametros;
        }

        /// <summary>
        /// With an empty list only the delete procedure runs, and the return codes of both
        /// procedures are not checked.
        /// </summary>
        public void Alterar(ParametrosHistFinQILista pParametros)
        {
            //Exclui todos
            object[] lstParametrosExclusao = new object[0];
            AcessoTabelasJD.ExecutarRequisicao(PROC_EXCLUIR_PARAMETROSHISTFINQI, ref lstParametrosExclusao);

            //Inclui novo histfinQI
            foreach (ParametrosHistFinQI item in pParametros)
            {
                // Argument order must match the insert procedure: payment type first, then
                // financial history.
                object[] lstParametrosInclusao = new object[]
                {
                    item.TipoPagamento,
                    item.HistoricoFinanceiro
                };
                AcessoTabelasJD.ExecutarRequisicao(PROC_INCLUIR_PARAMETROSHISTFINQI, ref lstParametrosInclusao);
            }
        }
        #endregion
    }
}
