/*
 * Looks up a postal code through one stored procedure and maps the first returned row into a CEP
 * object, returning null when nothing matches.
 */
using IXTEREN.Back.DML;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    class DispatcherCEP : DispatcherBaseJD
    {
        #region Store Procedures

        private string PROC_CEP_CONSULTAR = "JD_SP_CEP_CONSULTAR_V2";

        #endregion

        /// <summary>
        /// Consulta um CEP
        /// </summary>
        /// <param name="pNumeroCEP"></param>
        /// <returns></returns>
        public DML.CEP ConsultarCEP(string pNumeroCEP)
        {
            object[] parametros = new object[]
            {
                pNumeroCEP
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CEP_CONSULTAR, ref parametros);

            DML.CEP CEP = null;
            // Only the first row is used, and a result with no tables or no rows returns null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                CEP = PreencherDataSetCEP(ds.Tables[0].Rows[0]);

            return CEP;
        }

        private DML.CEP PreencherDataSetCEP(DataRow dr)
        {
            DML.CEP CEP = new DML.CEP();
            CEP.NumeroCEP = Convert.ToString(dr["CENRCEP"]);
            CEP.Logradouro = Convert.ToString(dr["CELOGRADOURO"]);
            CEP.Cidade = Convert.ToString(dr["CECIDADE"]);
            CEP.Bairro = Convert.ToString(dr["CEBAIRRO"]);
            CEP.UF = Convert.ToString(dr["CEUF"]);
            CEP.TipoLogradouro = Convert.ToString(dr["CETIPOLOG"]);
            CEP.Preposicao = Convert.ToString(dr["CEPREPOSICAO"]);
            // The municipality code is assigned only when the column holds a value, so a DBNull
            // leaves the property as the new CEP object had it instead of turning it into an empty
            // string.
            if (dr["CECODIBGEMUNICIPIO"] != DBNull.Value)
                CEP.CodigoIBGEMunicipio = Convert.ToString(dr["CECODIBGEMUNICIPIO"]);

            return CEP;
        }
    }
}
