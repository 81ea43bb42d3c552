/*
 * Lists, looks up, inserts and updates bank records through stored procedures, mapping each
 * returned row into a Banco with PreencherDataSetBanco. It also asks a procedure whether a bank
 * and branch pair is registered as special. Lookups give an empty list or null when nothing comes
 * back, and IncluirBanco reads the generated code from the last parameter slot.
 */
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    class DispatcherBanco : DispatcherBaseJD
    {
        #region StoreProcedures

        const string PROC_BANCO_LISTA = "JD_SP_BANCO_LISTA";

        const string PROC_BANCO_CONSULTA_CODIGO = "JD_SP_BANCO_CONSULTA_CODIGO";

        const string PROC_AGENCIA_ESPECIAL_CONSULTA = "JD_SP_AGENCIA_ESPECIAL_CONSULTA";

        const string PROC_BANCO_ATUALIZAR = "JD_SP_BANCO_ATUALIZAR_V3";

        const string PROC_BANCO_INCLUIR = "JD_SP_BANCO_INCLUIR_V6";
        #endregion

        public Bancos ObterListaBancos()
        {
            object[] parametros = new object[]
            {
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_BANCO_LISTA, ref parametros);

            Bancos bancos = new Bancos();

            // If ds is null, the ?. operator turns the comparison into null > 0, which is false,
            // so a null result returns an empty list.
            if (ds?.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow linhaDataRow in ds.Tables[0].Rows)
                {
                    bancos.Add(PreencherDataSetBanco(linhaDataRow));
                }
            }

            return bancos;
        }

        public Banco ConsultarBanco(int pCodigoBanco)
        {
            object[] parametros = new object[]
            {
                pCodigoBanco
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_BANCO_CONSULTA_CODIGO, ref parametros);

            // Stays null when no row comes back. If several rows are returned, each overwrites the
            // previous one and the last row wins.
            Banco banco = null;
            if (ds?.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow linhaDataRow in ds.Tables[0].Rows)
                {
                    banco = PreencherDataSetBanco(linhaDataRow);
                }
            }

            return banco;
        }

        public bool ConsultarAgenciaEspecial(string pNumeroBanco, string pNumeroAgencia)
        {
            object[] parametros = new object[]
            {
                pNumeroBanco,
                pNumeroAgencia
            };

            return AcessoTabelasIXTEREN.VerificarExistenciaDeRegistro(PROC_AGENCIA_ESPECIAL_CONSULTA, ref parametros);
        }

        private Banco PreencherDataSetBanco(DataRow dr)
        {
            // Convert.ToString turns DBNull into an empty string, but a DBNull in BCCODBANCO makes
            // Convert.ToInt32 throw.
            return new Banco()
            {
                CodigoBanco = Convert.ToInt32(dr["BCCODBANCO"]),
                NomeBanco = Convert.ToString(dr["BCNOMEBANCO"]),
                CNPJ = Convert.ToString(dr["BCCNPJ"]),
                NumeroBanco = Convert.ToString(dr["BCNRBANCO"]),
                NumeroAgencia = Convert.ToString(dr["BCNRAG"]),
                NumeroConta = Convert.ToString(dr["BCNRCC"]),
                DVConta = Convert.ToString(dr["BCNRCCDV"])
            };
        }

        public void AtualizarBanco(Banco banco)
        {
            // CodigoBanco goes first to identify the bank being updated, and the remaining fields
            // follow in the procedure's positional order.
            object[] parametros = new object[]
            {
                banco.CodigoBanco,
                banco.NomeBanco,
                banco.NumeroBanco,
                banco.NumeroAgencia,
                banco.NumeroConta,
                banco.DVConta,
                banco.CNPJ
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BANCO_ATUALIZAR, ref parametros);
        }

        public int IncluirBanco(Banco banco)
        {
            // No code is sent on insert; the trailing 0 fills the slot that is read back as the
            // new bank code.
            object[] parametros = new object[]
            {
                banco.NomeBanco,
                banco.NumeroBanco,
                banco.NumeroAgencia,
                banco.NumeroConta,
                banco.DVConta,
                banco.CNPJ,
                0
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_BANCO_INCLUIR, ref parametros);

            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }
    }
}
