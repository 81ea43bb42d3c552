/*
 * Maintains Ocorrencia codes and the LancamentoOcorrencia entries that tie a code to an operation
 * number, a parcel number and dates. Each action calls a stored procedure through
 * AcessoTabelasIXTEREN with a positional parameter array passed by ref. Queries map the first
 * result table and return an empty collection rather than null when no row comes back. Both insert
 * methods append a 0 whose slot is read back as the new code, and ExisteLancamentosOcorrencia
 * reports whether any entry refers to a given code.
 */
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherOcorrencia : DispatcherBaseJD
    {
        private const string PROC_OCORRENCIA_ALTERAR = "JD_SP_OCORRENCIA_ALTERAR_V2";

        private const string PROC_OCORRENCIA_CONSULTA = "JD_SP_OCORRENCIA_CONSULTA_V2";

        private const string PROC_OCORRENCIA_EXCLUIR = "JD_SP_OCORRENCIA_EXCLUIR";

        private const string PROC_OCORRENCIA_INCLUIR = "JD_SP_OCORRENCIA_INCLUIR_V2";

        private const string PROC_OCORRENCIA_EXISTE_LANC_OCOR = "JD_SP_OCORRENCIA_EXISTE_LANC_OCOR_V2";

        private const string PROC_OCORRENCIA_LANCAMENTO_ALTERAR = "JD_SP_OCORRENCIA_LANCAMENTO_ALTERAR_V2";

        private const string PROC_OCORRENCIA_LANCAMENTO_CONSULTA = "JD_SP_OCORRENCIA_LANCAMENTO_CONSULTA_V2";

        private const string PROC_OCORRENCIA_LANCAMENTO_EXCLUIR = "JD_SP_OCORRENCIA_LANCAMENTO_EXCLUIR";

        private const string PROC_OCORRENCIA_LANCAMENTO_INCLUIR = "JD_SP_OCORRENCIA_LANCAMENTO_INCLUIR_V2";

        public DML.Ocorrencias ConsultarOcorrencias(int pCodOcor, string pDescricao)
        {
            object[] aParams = new object[]
            {
                pCodOcor,
                pDescricao
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OCORRENCIA_CONSULTA, ref aParams);

            // The collection is created before the row check, so an empty result gives an empty
            // Ocorrencias, never null.
            Ocorrencias aListaOcor = new Ocorrencias();            
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drOcor in ds.Tables[0].Rows)
                {
                    aListaOcor.Add(new Ocorrencia
                    {
                        Codigo = Convert.ToInt32(drOcor["OCCODIGO"]),
                        Descricao = Convert.ToString(drOcor["OCDESCRICAO"])
                    });
                }
            }

            return aListaOcor;
        }

        /// <summary>
        /// The trailing 0 reserves the last slot, which holds the new code after the call. If the
        /// procedure assigns 7, aParams[1] reads back as 7 and 7 is returned.
        /// </summary>
        public int IncluirOcorrencia(string pDescricao)
        {
            object[] aParams = new object[]
            {
                pDescricao,
                0
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OCORRENCIA_INCLUIR, ref aParams);
            return Convert.ToInt32(aParams[aParams.Length - 1]);
        }

        /// <summary>
        /// Sends only Codigo, which identifies the row, and Descricao, its new value.
        /// </summary>
        public void AlterarOcorrencia(Ocorrencia pOcor)
        {
            object[] aParams = new object[]
            {
                pOcor.Codigo,
                pOcor.Descricao
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OCORRENCIA_ALTERAR, ref aParams);
        }

        public void ExcluirOcorrencia(int pCodOcor)
        {
            object[] aParams = new object[]
            {
                pCodOcor
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OCORRENCIA_EXCLUIR, ref aParams);
        }

        /// <summary>
        /// Returns true when the procedure returns at least one row. The row contents are never
        /// read, so only their presence matters, and a null DataSet or a missing table gives false.
        /// </summary>
        public bool ExisteLancamentosOcorrencia(int pCodOcor)
        {
            object[] aParams = new object[]
            {
                pCodOcor
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OCORRENCIA_EXISTE_LANC_OCOR, ref aParams);

            return (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// All five properties of pLancOCor are sent as filters in this order. DataLancamento is
        /// returned but not filtered on. DescricaoOcorrencia comes from the OCODESCR column, a
        /// different name from the OCDESCRICAO read in ConsultarOcorrencias.
        /// </summary>
        public DML.LancamentosOcorrencias ConsultarLancamentosOcor(DML.LancamentoOcorrencia pLancOCor)
        {
            object[] aParams = new object[]
            {
                pLancOCor.Codigo,
                pLancOCor.CodigoOcorrencia,
                pLancOCor.NumeroOperacao,
                pLancOCor.NumeroParcela,
                pLancOCor.DataOcorrencia
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OCORRENCIA_LANCAMENTO_CONSULTA, ref aParams);

            LancamentosOcorrencias aListaLancOcor = new LancamentosOcorrencias();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drLancOcor in ds.Tables[0].Rows)
                {
                    aListaLancOcor.Add(new LancamentoOcorrencia
                    {
                        Codigo = Convert.ToInt32(drLancOcor["OLCODIGO"]),
                        CodigoOcorrencia = Convert.ToInt32(drLancOcor["OLCODOCORRENCIA"]),
                        DescricaoOcorrencia = Convert.ToString(drLancOcor["OCODESCR"]),
                        NumeroOperacao = Convert.ToString(drLancOcor["OLNROPER"]),
                        NumeroParcela = Convert.ToInt32(drLancOcor["OLNRPARC"]),
                        DataLancamento = Convert.ToDateTime(drLancOcor["OLDTLANC"]),
                        DataOcorrencia = Convert.ToDateTime(drLancOcor["OLDTOCOR"]),
                        Obs = Convert.ToString(drLancOcor["OLOBS"]),
                        CodUsu = Convert.ToInt32(drLancOcor["OLCODUSU"])
                    });
                }
            }

            return aListaLancOcor;
        }

        /// <summary>
        /// Sends every field except Codigo and DescricaoOcorrencia, then returns the new entry's
        /// code from the trailing slot, as IncluirOcorrencia does.
        /// </summary>
        public int IncluirLancamentoOcor(LancamentoOcorrencia pLancOcor)
        {
            object[] aParams = new object[]
            {
                pLancOcor.CodigoOcorrencia,
                pLancOcor.NumeroOperacao,
                pLancOcor.NumeroParcela,
                pLancOcor.DataLancamento,
                pLancOcor.DataOcorrencia,
                pLancOcor.Obs,
                pLancOcor.CodUsu,
                0
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OCORRENCIA_LANCAMENTO_INCLUIR, ref aParams);
            return Convert.ToInt32(aParams[aParams.Length - 1]);
        }

        /// <summary>
        /// Removes one entry by its own Codigo, not by its occurrence code. No result is checked.
        /// </summary>
        public void ExcluirLancamentoOcor(int pCodLanc)
        {
            object[] aParams = new object[]
            {
                pCodLanc
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OCORRENCIA_LANCAMENTO_EXCLUIR, ref aParams);
        }
    }
}
