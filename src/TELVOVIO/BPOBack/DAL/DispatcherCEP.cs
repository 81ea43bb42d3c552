/*
 * Looks up an address by postal code through one stored procedure and maps the first returned row
 * into a DML.CEP, or returns null when there is no table or no row.
 */
using System;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCEP : DispatcherBaseJD
    {
        private string PROC_CEP_CONSULTAR = "JD_SP_CEP_CONSULTAR_V2";

        public DispatcherCEP() : base() { }

        public DML.CEP ConsultarCEP(string pNumeroCEP)
        {
            object[] parametros = { pNumeroCEP };
            DataSet retorno = AcessoTabelasJD.ObterRegistros(PROC_CEP_CONSULTAR, ref parametros);
            DML.CEP cep = null;

            // Both checks are needed because Tables[0] would throw on an empty Tables collection;
            // rows after the first are ignored.
            if (retorno.Tables.Count > 0 && retorno.Tables[0].Rows.Count > 0)
                cep = PreencherDataSetCEP(retorno.Tables[0].Rows[0]);

            return cep;
        }

        private DML.CEP PreencherDataSetCEP(DataRow dr)
        {
            DML.CEP result = new DML.CEP();
            result.NumeroCEP = Convert.ToString(dr["CENRCEP"]);
            result.Logradouro = Convert.ToString(dr["CELOGRADOURO"]);
            result.Cidade = Convert.ToString(dr["CECIDADE"]);
            result.Bairro = Convert.ToString(dr["CEBAIRRO"]);
            result.UF = Convert.ToString(dr["CEUF"]);
            result.TipoLogradouro = Convert.ToString(dr["CETIPOLOG"]);
            result.Preposicao = Convert.ToString(dr["CEPREPOSICAO"]);
            // The IBGE code is the only column checked for DBNull; when it is null,
            // CodigoIBGEMunicipio keeps the value a new CEP object starts with.
            if (dr["CECODIBGEMUNICIPIO"] != DBNull.Value)
                result.CodigoIBGEMunicipio = Convert.ToString(dr["CECODIBGEMUNICIPIO"]);

            return result;
        }
    }
}
