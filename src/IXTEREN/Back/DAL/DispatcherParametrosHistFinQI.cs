/*
 * Keeps the list that pairs a TipoPagamento with a HistoricoFinanceiro code. Consultar maps every
 * row of the consult procedure into a ParametrosHistFinQILista. Alterar replaces the stored list
 * as a whole: it makes one argument-less call to the delete procedure and then one insert call per
 * item. Neither method reads anything back from the write procedures.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherParametrosHistFinQI : DispatcherBaseJD
    {
        public DispatcherParametrosHistFinQI()
        {
            
        }

        private const string PROC_CONSULTAR_PARAMETROSHISTFINQI = "JD_SP_PARAMETROS_HISTFINQI_CONSULTAR";
        private const string PROC_INCLUIR_PARAMETROSHISTFINQI = "JD_SP_PARAMETROS_HISTFINQI_INCLUIR";
        private const string PROC_EXCLUIR_PARAMETROSHISTFINQI = "JD_SP_PARAMETROS_HISTFINQI_EXCLUIR";

        public ParametrosHistFinQILista Consultar()
        {
            object[] parametrosConsulta = new object[0];
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAR_PARAMETROSHISTFINQI, ref parametrosConsulta);
            ParametrosHistFinQILista itens = new ParametrosHistFinQILista();  
            // When there is no table or no rows, the method returns the empty list it already
            // created, never null.
            if(ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    // PHTIPOPGTO goes through Convert.ToString, which turns DBNull into an empty
                    // string. PHHISTFIN goes through Convert.ToInt32, which throws on DBNull.
                    itens.Add(new ParametrosHistFinQI() { TipoPagamento = Convert.ToString(dr["PHTIPOPGTO"]), HistoricoFinanceiro = Convert.ToInt32(dr["PHHISTFIN"]) });
                }
            }
            return itens;
        }

        public void Alterar(ParametrosHistFinQILista pParametros)
        {
            // Exclui os dados de parametros existentes
            object[] parametrosExclusao = new object[0];
            // The delete runs before any insert, so an empty pParametros leaves no rows stored.
            // The return values of the delete and insert calls are not checked.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_EXCLUIR_PARAMETROSHISTFINQI, ref parametrosExclusao);
            // Inclui os novos dados na base de dados
            // Preenche os parametros para alteração
            foreach (ParametrosHistFinQI item in pParametros)
            {
                // Monta array com os dados a serem incluidos/alterados no banco de dados
                object[] parametros = new object[]
                {
                    item.TipoPagamento,
                        item.HistoricoFinanceiro
                };
                // Realiza chamada da procedure de inclusão
                AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_INCLUIR_PARAMETROSHISTFINQI, ref parametros);
            }
 
        }
    }
}
