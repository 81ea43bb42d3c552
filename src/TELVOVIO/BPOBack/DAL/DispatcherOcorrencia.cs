/*
 * Reads and writes occurrence codes and the occurrence entries recorded against an operation
 * number and instalment. Each method calls one stored procedure through AcessoTabelasJD with a
 * parameter array whose order must match that procedure. Queries turn the first result table into
 * an Ocorrencias or LancamentosOcorrencias collection, which is empty when no rows come back.
 * Inserts add a trailing slot whose value after the by-ref call is returned as the new code;
 * updates and deletes return nothing. ExisteLancamentosOcorrencia reports whether any row comes
 * back for a code.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherOcorrencia : DispatcherBaseJD
    {
        #region CONSTANTES

        const String PROC_OCORRENCIA_ALTERAR = "JD_SP_OCORRENCIA_ALTERAR_V2";
        const String PROC_OCORRENCIA_CONSULTA = "JD_SP_OCORRENCIA_CONSULTA_V2";
        const String PROC_OCORRENCIA_EXCLUIR = "JD_SP_OCORRENCIA_EXCLUIR";
        const String PROC_OCORRENCIA_INCLUIR = "JD_SP_OCORRENCIA_INCLUIR_V2";
        const String PROC_OCORRENCIA_EXISTE_LANC_OCOR = "JD_SP_OCORRENCIA_EXISTE_LANC_OCOR_V2";

        const String PROC_OCORRENCIA_LANCAMENTO_ALTERAR = "JD_SP_OCORRENCIA_LANCAMENTO_ALTERAR_V2";
        const String PROC_OCORRENCIA_LANCAMENTO_CONSULTA = "JD_SP_OCORRENCIA_LANCAMENTO_CONSULTA_V2";
        const String PROC_OCORRENCIA_LANCAMENTO_EXCLUIR = "JD_SP_OCORRENCIA_LANCAMENTO_EXCLUIR";
        const String PROC_OCORRENCIA_LANCAMENTO_INCLUIR = "JD_SP_OCORRENCIA_LANCAMENTO_INCLUIR_V2";

        #endregion

        /// <summary>
        /// Both arguments are passed straight to the procedure as filters; the filtering itself
        /// happens there.
        /// </summary>
        public Ocorrencias ConsultarOcorrencias(Int32 pCodOcor, String pDescricao)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] { pCodOcor, pDescricao };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherOcorrencia.PROC_OCORRENCIA_CONSULTA,
                                                   ref prms);

            Ocorrencias ocors = new Ocorrencias();

            // A table-less or empty result gives an empty collection; a null DataSet is not
            // checked.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    //  Popula lista com resultado da procedure.
                    ocors.Add(
                        new Ocorrencia()
                        {
                            Codigo = Convert.ToInt32(dr["OCCODIGO"]),
                            Descricao = Convert.ToString(dr["OCDESCRICAO"])
                        });
                }
            }

            // Retorna Listas de ocorrencias.
            return ocors;
        }

        public Int32 IncluirOcorrencia(String pDescricao)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] { pDescricao, 0 };
            // The trailing 0 reserves the last array slot, which is read back after the by-ref
            // call.
            AcessoTabelasJD.ExecutarRequisicao(DispatcherOcorrencia.PROC_OCORRENCIA_INCLUIR,
                                                   ref prms);

            // The new occurrence code is taken from the last slot; if the call leaves it
            // untouched, the result is 0.
            return Convert.ToInt32(prms[prms.Length - 1]);
        }

        public void AlterarOcorrencia(Ocorrencia pOcor)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] { pOcor.Codigo, pOcor.Descricao };
            // Parameter order is code, then description; nothing is returned to confirm a row
            // changed.
            AcessoTabelasJD.ExecutarRequisicao(DispatcherOcorrencia.PROC_OCORRENCIA_ALTERAR,
                                                   ref prms);
        }

        public void ExcluirOcorrencia(Int32 pCodOcor)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] { pCodOcor };
            AcessoTabelasJD.ExecutarRequisicao(DispatcherOcorrencia.PROC_OCORRENCIA_EXCLUIR,
                                                   ref prms);
        }

        /// <summary>
        /// True when the procedure returns at least one row in its first table; a null or empty
        /// result gives false.
        /// </summary>
        public Boolean ExisteLancamentosOcorrencia(Int32 pCodOcor)
        {
            Object[] prms = new Object[] { pCodOcor };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherOcorrencia.PROC_OCORRENCIA_EXISTE_LANC_OCOR,
                                                    ref prms);

            return (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0);
        }

        #region Lançamento de Ocorrencias de Atrasos

        /// <summary>
        /// Realiza a consulta nos Lançamentos de Ocorrencias no Banco.
        /// </summary>
        /// <param name="pLancOCor">Filtros do Lançamento de Ocorrência.</param>
        /// <returns>Lista de Lançamentos de Ocorrências.</returns>
        public LancamentosOcorrencias ConsultarLancamentosOcor(LancamentoOcorrencia pLancOCor)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] {  pLancOCor.Codigo, 
                                            pLancOCor.CodigoOcorrencia,
                                            pLancOCor.NumeroOperacao,
                                            pLancOCor.NumeroParcela,
                                            pLancOCor.DataOcorrencia};

            // The five filters go in the order code, occurrence code, operation, instalment,
            // occurrence date.
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherOcorrencia.PROC_OCORRENCIA_LANCAMENTO_CONSULTA, ref prms);

            LancamentosOcorrencias lOcorrencias = new LancamentosOcorrencias();

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Each row maps to one LancamentoOcorrencia; DBNull in the integer or date columns
                // makes Convert throw.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    //  Popula lista com resultado da procedure.
                    lOcorrencias.Add(
                        new LancamentoOcorrencia()
                        {
                            Codigo = Convert.ToInt32(dr["OLCODIGO"]),
                            CodigoOcorrencia = Convert.ToInt32(dr["OLCODOCORRENCIA"]),
                            DescricaoOcorrencia = Convert.ToString(dr["OCODESCR"]),
                            NumeroOperacao = Convert.ToString(dr["OLNROPER"]),
                            NumeroParcela = Convert.ToInt32(dr["OLNRPARC"]),
                            DataLancamento = Convert.ToDateTime(dr["OLDTLANC"]),
                            DataOcorrencia = Convert.ToDateTime(dr["OLDTOCOR"]),
                            Obs = Convert.ToString(dr["OLOBS"]),
                            CodUsu = Convert.ToInt32(dr["OLCODUSU"])
                        });
                }
            }

            // Retorna Listas de ocorrencias.
            return lOcorrencias;
        }

        /// <summary>
        /// Realiza a Inclusão do Lançamento de Ocorrencia no Banco.
        /// </summary>
        /// <param name="pLancOcor">Objeto de Lançamento de Ocorrência.</param>
        public Int32 IncluirLancamentoOcor(LancamentoOcorrencia pLancOcor)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] { pLancOcor.CodigoOcorrencia,
                                            pLancOcor.NumeroOperacao,
                                            pLancOcor.NumeroParcela,
                                            pLancOcor.DataLancamento,
                                            pLancOcor.DataOcorrencia,
                                            pLancOcor.Obs,
                                            pLancOcor.CodUsu, 0};

            // Eight parameters, the last a 0 placeholder whose value after the call is the
            // generated entry code.
            AcessoTabelasJD.ExecutarRequisicao(DispatcherOcorrencia.PROC_OCORRENCIA_LANCAMENTO_INCLUIR, ref prms);

            // Returns the last slot as the new entry code, or 0 if the call did not overwrite it.
            return Convert.ToInt32(prms[prms.Length - 1]);
        }

        /// <summary>
        /// Realiza a exclusão de um Lançamento de Ocorrência do Banco.
        /// </summary>
        /// <param name="pCodLanc">Código do Lançamento de Ocorrência.</param>
        public void ExcluirLancamentoOcor(Int32 pCodLanc)
        {
            // Executa procedure dentro do banco TELVOVIO.
            Object[] prms = new Object[] { pCodLanc };
            // Deletes by entry code only; the return value is not inspected.
            AcessoTabelasJD.ExecutarRequisicao(DispatcherOcorrencia.PROC_OCORRENCIA_LANCAMENTO_EXCLUIR,ref prms);
        }

        #endregion

    }
}
