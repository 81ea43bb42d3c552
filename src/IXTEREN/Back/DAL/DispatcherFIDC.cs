/*
 * Reads and writes FIDC records through stored procedures: a lookup by code, the full list, a
 * filtered page, a filtered count, an insert and an update. Every read maps its rows through
 * PreencherDataSetFIDC, so a column change touches one place. The page and the count use the same
 * procedure and differ only by an "N" or "S" flag in the second slot. Callers make these as two
 * separate calls.
 */
using IXTEREN.Back.DML;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherFIDC : DispatcherBaseJD
    {
        const string PROC_FIDC_LISTA = "JD_SP_FIDC_LISTA_V2";
        const string PROC_FIDC_LISTA_PAGINADA = "JD_SP_FIDC_LISTA_PAG_V2";
        const string PROC_FIDC_CONSULTA_CODIGO = "JD_SP_FIDC_CONSULTA_CODIGO_V2";
        const string PROC_FIDC_INCLUIR = "JD_SP_FIDC_INCLUIR_V3";
        const string PROC_FIDC_ALTERAR = "JD_SP_FIDC_ALTERAR_V3";

        public FIDC ConsultarFIDC(int pCodigo)
        {
            FIDC fidc = null;

            var parameters = new object[] { pCodigo };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_FIDC_CONSULTA_CODIGO, ref parameters);

            // Only the first row is used, and with no rows the method returns null, so callers
            // must check for it.
            if (oDados.Tables[0].Rows.Count > 0)
            {
                fidc = PreencherDataSetFIDC(oDados.Tables[0].Rows[0]);
            }

            return fidc;
        }

        public FIDCs ConsultarListaFIDC()
        {
            var fidc = new FIDCs();

            var parameters = new object[] { };
            DataSet oDados = AcessoTabelasIXTEREN.ObterRegistros(PROC_FIDC_LISTA, ref parameters);

            // An empty result gives an empty FIDCs collection, not null.
            foreach (DataRow dr in oDados.Tables[0].Rows)
            {
                fidc.Add(PreencherDataSetFIDC(dr));
            }

            return fidc;
        }

        public FIDCs ConsultarListaFIDCPaginada(string pNomeFIDC, int pStartRow, int pMaxRows)
        {
            var fidcs = new FIDCs();
            // The "N" flag asks for rows, pStartRow and pMaxRows bound the page, and the trailing
            // 0 fills the count slot, which this method does not read.
            var parameters = new object[] { pNomeFIDC, "N", pStartRow, pMaxRows, 0 };
            DataSet data = AcessoTabelasIXTEREN.ObterRegistros(PROC_FIDC_LISTA_PAGINADA, ref parameters);

            foreach (DataRow dr in data.Tables[0].Rows)
            {
                fidcs.Add(PreencherDataSetFIDC(dr));
            }

            return fidcs;
        }

        public int ConsultarListaFIDCQtdPaginada(string pNomeFIDC)
        {
            // Same procedure with the "S" flag and zeroed paging values; the count is read from
            // the last array element after the call, and it stays 0 if nothing is written back
            // there.
            var parameters = new object[] { pNomeFIDC, "S", 0, 0, 0 };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_FIDC_LISTA_PAGINADA, ref parameters);
            return Convert.ToInt32(parameters[parameters.Length - 1]);
        }

        /// <summary>
        /// Insert has no code argument, unlike the update: the database generates the code, and it
        /// is not returned.
        /// </summary>
        public void IncluirFIDC(string pNome, string pCNPJ, string pBanco, string pAgencia, string pConta, string pEndereco, string pCidade, string pUf, string pCep)
        {
            var parameters = new object[] { pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_FIDC_INCLUIR, ref parameters);
        }

        public void AlterarFIDC(int pCodigo, string pNome, string pCNPJ, string pBanco, string pAgencia, string pConta, string pEndereco, string pCidade, string pUf, string pCep)
        {
            // Same field order as the insert, with the code added in front to pick the record to
            // change.
            var parameters = new object[] { pCodigo, pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_FIDC_ALTERAR, ref parameters);
        }

        /// <summary>
        /// Text columns holding DBNull become empty strings through Convert.ToString, while a
        /// DBNull FICODFIDC makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        private FIDC PreencherDataSetFIDC(DataRow dr)
        {
            return new FIDC
            {
                Codigo = Convert.ToInt32(dr["FICODFIDC"]),
                Nome = Convert.ToString(dr["FINOMEFIDC"]),
                CNPJ = Convert.ToString(dr["FICNPJ"]),
                Banco = Convert.ToString(dr["FIBANCO"]),
                Agencia = Convert.ToString(dr["FIAGENCIA"]),
                Conta = Convert.ToString(dr["FICONTA"]),
                Endereco = Convert.ToString(dr["FIENDERECO"]),
                Cidade = Convert.ToString(dr["FICIDADE"]),
                Uf = Convert.ToString(dr["FIUF"]),
                Cep = Convert.ToString(dr["FICEP"])
            };
        }
    }
}
