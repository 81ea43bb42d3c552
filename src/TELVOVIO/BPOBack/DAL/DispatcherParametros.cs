using System;
using System.Data;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Representa o dispatcher de parâmetros
    /// </summary>
    
    internal class DispatcherParametros : DispatcherBaseJD
    {
        /// <summary>Consultas, Inclusões e Alterações</summary>
        private const string PROC_CONSULTAR_PARAMETROS = "JD_SP_PARAMETROS_CONSULTAR_V3";
        /// <summary>
        /// The parameters are positional, so this array must keep the order the procedure expects.
        /// </summary>
        private const string PROC_ALTERAR_PARAMETROS = "JD_SP_PARAMETROS_ALTERAR_V4";

        #region Construtores
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public DispatcherParametros()
        {
        }
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Consulta dos parâmetros da instituição.
        /// </summary>
        /// <returns>Parâmetros Gerais.</returns>
        public ParametrosBack Consultar()
        {
            object[] lstParametros = new object[0];
            DataSet Ds = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_PARAMETROS, ref lstParametros);
            // Only the first table is checked, so a result with no tables throws here and does not
            // return the empty default.
            if (Ds.Tables[0].Rows.Count <= 0)
            {
                // With no stored row the caller still gets a non-null ParametrosGerais with
                // default values.
                return new ParametrosBack()
                {
                    Parametros = new ParametrosGerais()
                };
            }
            else
            {
                // Only the first row is read; any further rows are ignored.
                return PreencherParametros(Ds.Tables[0].Rows[0]);
            }
        }


        /// <summary>
        /// Alteração dos parâmetros da instituição.
        /// </summary>
        /// <param name="parametros">Parametros Gerais.</param>
        /// <returns>True caso a alteração tenha ocorrido com sucesso; False, caso contrário.</returns>
        public bool Alterar(ParametrosGerais parametros)
        {
            object[] lstParametros = PreencherParametrosProcInclusaoAlteracao(parametros);
            // Success means only a return code of zero; any other code is reported as false and
            // not thrown.
            return (AcessoTabelasJD.ExecutarRequisicao(PROC_ALTERAR_PARAMETROS, ref lstParametros) == 0);
        }
        #endregion

        #region Métodos Privados
        private object[] PreencherParametrosProcInclusaoAlteracao(ParametrosGerais parametros)
        {
            // Order must match the procedure's parameters: Cnpj, institution name, URL, then API
            // key.
            return new object[]
                {
                    parametros.Cnpj,
                    parametros.NomeInstituicao,
                    parametros.URLQiTech,
                    parametros.ApiKeyQiTech
                };
        }

        /// <summary>
        /// Preenche os parâmetros da instituição com base em um dataset.
        /// </summary>
        /// <param name="pDataRow">Data Row.</param>
        /// <returns>Parâmetros Gerais.</returns>
        private ParametrosBack PreencherParametros(DataRow pDataRow)
        {
            // ToString turns DBNull into an empty string, so a null column arrives as "" and not
            // null.
            return new ParametrosBack() 
            {
                Parametros = new ParametrosGerais() 
                {
                    Cnpj = pDataRow["PBCNPJ"].ToString(),
                    NomeInstituicao = pDataRow["PBCLIENTE"].ToString(),
                    URLQiTech = pDataRow["PBURLQITECH"].ToString(),
                    ApiKeyQiTech = pDataRow["PBAPIKEYQITECH"].ToString()
                }
            };
        }
        #endregion
    }
}
