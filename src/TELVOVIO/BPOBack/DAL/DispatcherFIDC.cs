/*
 * Reads and writes FIDC records by calling stored procedures through AcessoTabelasJD with
 * positional object arrays, and maps result rows into FIDC objects. Single, full-list and paged
 * queries all send each row through PreencherDataSetFIDC, so a column-name change there affects
 * every read. The paged list and its count share one procedure and differ only in the flag in the
 * second slot, so a caller that needs page totals calls both with the same name filter.
 */
using System;
using System.Data;

using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherFIDC : DispatcherBaseJD
    {
        /// <summary>
        /// Each constant names a stored procedure; values are passed by position, so each parameter
        /// array must follow that procedure's parameter order.
        /// </summary>
        private const string PROC_FIDC_LISTA = "JD_SP_FIDC_LISTA_V2";
        private const string PROC_FIDC_LISTA_PAGINADA = "JD_SP_FIDC_LISTA_PAG_V2";
        private const string PROC_FIDC_CONSULTA_CODIGO = "JD_SP_FIDC_CONSULTA_CODIGO_V2";
        private const string PROC_FIDC_INCLUIR = "JD_SP_FIDC_INCLUIR_V2";
        private const string PROC_FIDC_ALTERAR = "JD_SP_FIDC_ALTERAR_V2";


        public DispatcherFIDC()
        { }


        public FIDC ConsultarFIDC(Int32 pCodigo)
        {
            // Stays null when the first result table has no rows, so a missing code reaches the
            // caller as null rather than as an exception; only the first row is mapped.
            FIDC oFIDC = null;
            object[] vParam = new object[] { pCodigo };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_FIDC_CONSULTA_CODIGO, ref vParam);

            if (dsResultado.Tables[0].Rows.Count > 0)
            {
                oFIDC = this.PreencherDataSetFIDC(dsResultado.Tables[0].Rows[0]);
            }
            return oFIDC;
        }

        public FIDCs ConsultarListaFIDC()
        {
            FIDCs oListaFIDC = new FIDCs();
            object[] vParam = new object[] { };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_FIDC_LISTA, ref vParam);

            foreach (DataRow dr in dsResultado.Tables[0].Rows)
            {
                oListaFIDC.Add(this.PreencherDataSetFIDC(dr));
            }
            return oListaFIDC;
        }

        public FIDCs ConsultarListaFIDCPaginada(String pNomeFIDC, int pStartRow, int pMaxRows)
        {
            FIDCs oListaFIDC = new FIDCs();
            // Slot layout: name filter, "N" for row mode, first row, maximum rows, and a trailing
            // 0 in the slot that the count variant reads back.
            object[] vParam = new object[] { pNomeFIDC, "N", pStartRow, pMaxRows, 0 };
            DataSet dsResultado = AcessoTabelasJD.ObterRegistros(PROC_FIDC_LISTA_PAGINADA, ref vParam);

            foreach (DataRow dr in dsResultado.Tables[0].Rows)
            {
                oListaFIDC.Add(this.PreencherDataSetFIDC(dr));
            }

            return oListaFIDC;
        }

        public int ConsultarListaFIDCQtdPaginada(String pNomeFIDC)
        {
            // Same procedure as the paged list but with "S" and zeroed paging values; the total is
            // read from the last array slot after the call, which depends on the value being
            // written back through the ref array.
            object[] vParam = new object[] { pNomeFIDC, "S", 0, 0, 0 };
            AcessoTabelasJD.ExecutarRequisicao(PROC_FIDC_LISTA_PAGINADA, ref vParam);
            return Convert.ToInt32(vParam[vParam.Length - 1]);
        }

        public void IncluirFIDC(String pNome, String pCNPJ, String pBanco, String pAgencia, String pConta, String pEndereco, String pCidade, String pUf, String pCep)
        {

            object[] vParams = new object[] { pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep };
            AcessoTabelasJD.ExecutarRequisicao(PROC_FIDC_INCLUIR, ref vParams);
        }

        public void AlterarFIDC(Int32 pCodigo, String pNome, String pCNPJ, String pBanco, String pAgencia, String pConta, String pEndereco, String pCidade, String pUf, String pCep)
        {
            // Same layout as the insert except that the code leads the array and selects the row
            // to change.
            object[] vParams = new object[] { pCodigo, pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep };
            AcessoTabelasJD.ExecutarRequisicao(PROC_FIDC_ALTERAR, ref vParams);
        }
        
        /// <summary>
        /// Every text column goes through Convert.ToString, so DBNull becomes an empty string rather
        /// than null.
        /// </summary>
        private FIDC PreencherDataSetFIDC(DataRow dr)
        {
            return new FIDC()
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
