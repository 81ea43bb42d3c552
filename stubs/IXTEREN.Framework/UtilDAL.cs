// Stand-in for the maker's framework namespace IXTEREN.Util.DAL, written from IXTEREN.Back's calls:
// the DataRow helpers that the dispatchers call.
using System;
using System.Data;

namespace IXTEREN.Util.DAL
{
    /// <summary>
    /// Leitura de campos de um DataRow.
    /// </summary>
    public static class DataRowExtensions
    {
        /// <summary>
        /// Verdadeiro quando a tabela do registro tem a coluna.
        /// </summary>
        public static bool ExisteCampo(this DataRow pRow, string pCampo)
        {
            return pRow.Table.Columns.Contains(pCampo);
        }

        public static int FieldToInt(this DataRow pRow, string pCampo)
        {
            return FieldToInt(pRow, pCampo, 0);
        }

        /// <summary>
        /// pValorPadrao quando o campo é nulo.
        /// </summary>
        public static int FieldToInt(this DataRow pRow, string pCampo, int pValorPadrao)
        {
            return pRow.IsNull(pCampo) ? pValorPadrao : Convert.ToInt32(pRow[pCampo]);
        }

        public static string FieldToString(this DataRow pRow, string pCampo)
        {
            return Convert.ToString(pRow[pCampo]);
        }

        /// <summary>
        /// DateTime.MinValue quando o campo é nulo.
        /// </summary>
        public static DateTime FieldToDateTime(this DataRow pRow, string pCampo)
        {
            return pRow.IsNull(pCampo) ? DateTime.MinValue : Convert.ToDateTime(pRow[pCampo]);
        }

        public static double FieldToDouble(this DataRow pRow, string pCampo)
        {
            return pRow.IsNull(pCampo) ? 0 : Convert.ToDouble(pRow[pCampo]);
        }

        /// <summary>
        /// Aceita bit/número e as condições "S"/"N".
        /// </summary>
        public static bool FieldToBoolean(this DataRow pRow, string pCampo)
        {
            object valor = pRow[pCampo];
            if (valor == DBNull.Value)
                return false;
            if (valor is string texto)
                return texto == Constantes.CondicaoSim || texto == "1" || texto.Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ToBoolean(valor);
        }
    }
}
