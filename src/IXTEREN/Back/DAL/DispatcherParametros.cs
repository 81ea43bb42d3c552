/*
 * Reads and writes the single set of general parameters. Consultar runs the consult procedure with
 * no arguments and maps the first row of its first table into a ParametrosBack. Alterar flattens a
 * ParametrosGerais into an array for the update procedure. Both directions handle the same four
 * fields, so adding a field means adding the matching column read in PreencherParametros and the
 * matching array element.
 */
using System.Data;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherParametros : DispatcherBaseJD
    {
        public DispatcherParametros()
        {
            
        }

        private const string PROC_CONSULTAR_PARAMETROS = "JD_SP_PARAMETROS_CONSULTAR_V3";
        private const string PROC_ALTERAR_PARAMETROS = "JD_SP_PARAMETROS_ALTERAR_V4";
        

        public ParametrosBack Consultar()
      {
         object[] parametrosConsulta = new object[0];
         DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAR_PARAMETROS, ref parametrosConsulta);
         // Only the first row is read, and any further rows are ignored. When there are no rows
         // the caller still gets a non-null ParametrosBack whose Parametros holds default values.
         if (ds.Tables[0].Rows.Count > 0)
            return PreencherParametros(ds.Tables[0].Rows[0]);
         else
            return new ParametrosBack() { Parametros = new ParametrosGerais() };
      }

        /// <summary>
        /// Returns true only when the update procedure returns 0; any other return value gives
        /// false.
        /// </summary>
        public bool Alterar(ParametrosGerais parametros)
        {
            object[] parametrosProcedure = PreencherParametrosProcInclusaoAlteracao(parametros);

           // preencher parametros procedure
            return AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ALTERAR_PARAMETROS, ref parametrosProcedure) == 0;
        }

        private object[] PreencherParametrosProcInclusaoAlteracao(ParametrosGerais parametros)
        {
            // The array carries no parameter names, so this element order is the order the update
            // procedure receives the values.
            return new object[]
            {
                parametros.Cnpj,
                parametros.NomeInstituicao,
                parametros.URLQiTech,
                parametros.ApiKeyQiTech
            };
        }

        /// <summary>
        /// Preenche a classe ParaAmetrosBack com os dados do DataRow passado
        /// </summary>
        private ParametrosBack PreencherParametros(System.Data.DataRow pDataRow)
      {
            // Each column is read with ToString, and DBNull.Value.ToString() gives an empty
            // string, so a null column becomes an empty string.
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
    }
}
