// Stand-in for the maker's framework namespace IXTEREN.Util, written from IXTEREN.Back's calls:
// only the members that the library calls.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace IXTEREN.Util
{
    /// <summary>
    /// Constantes do framework.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Condição "sim" gravada nas colunas de indicador.
        /// </summary>
        public const string CondicaoSim = "S";

        /// <summary>
        /// Condição "não" gravada nas colunas de indicador.
        /// </summary>
        public const string CondicaoNao = "N";

        /// <summary>
        /// Data que marca "sem data" (parcela não liquidada), a mesma que a biblioteca grava como data não informada.
        /// </summary>
        public static readonly DateTime DataIndeterminada = new DateTime(2079, 2, 2);
    }

    /// <summary>
    /// Serialização XML.
    /// </summary>
    public static class XmlUtil
    {
        /// <summary>
        /// Desserializa o XML no tipo pedido.
        /// </summary>
        public static T Deserializar<T>(string pXml)
        {
            XmlSerializer serializador = new XmlSerializer(typeof(T));
            using (StringReader leitor = new StringReader(pXml))
            {
                return (T)serializador.Deserialize(leitor);
            }
        }
    }

    /// <summary>
    /// Conversões de valores vindos do banco.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Nulo (ou DBNull) vira 0.
        /// </summary>
        public static double NullToDouble(object pValor)
        {
            return pValor == null || pValor == DBNull.Value ? 0 : Convert.ToDouble(pValor);
        }
    }

    /// <summary>
    /// Funções matemáticas.
    /// </summary>
    public static class Matemati
    {
        /// <summary>
        /// Arredonda para o inteiro mais próximo, o meio para longe do zero.
        /// </summary>
        public static double L_Round(double pValor)
        {
            return Math.Round(pValor, MidpointRounding.AwayFromZero);
        }
    }

    /// <summary>
    /// Compara o campo de um registro (DataRowView ou DataRow) com um valor.
    /// </summary>
    public class CompareField
    {
        private readonly string campo;

        public CompareField(string pCampo)
        {
            campo = pCampo;
        }

        /// <summary>
        /// Menor que zero quando o campo do registro é menor que o valor, zero quando igual, maior que zero quando maior.
        /// </summary>
        public int Compare(object pRegistro, object pValor)
        {
            object valorCampo = pRegistro is DataRowView drv ? drv[campo] : ((DataRow)pRegistro)[campo];
            return Comparer.Default.Compare(valorCampo, pValor);
        }
    }

    /// <summary>
    /// Localização de registros numa lista ordenada.
    /// </summary>
    public static class Localiza
    {
        /// <summary>
        /// Modos de busca.
        /// </summary>
        public enum TpAcha
        {
            /// <summary>
            /// Sem o valor exato, para no registro diante do qual o valor ficaria (o primeiro maior).
            /// </summary>
            acImprecisoAnterior
        }

        /// <summary>
        /// Busca binária na lista ordenada: pIndice recebe o primeiro registro igual ou, sem ele, o primeiro maior que o valor.
        /// Falso quando não há tal registro.
        /// </summary>
        public static bool L_AcharReg(IList pLista, object pValor, TpAcha pModo, out int pIndice, CompareField pComparador)
        {
            int inicio = 0;
            int fim = pLista.Count;
            while (inicio < fim)
            {
                int meio = (inicio + fim) / 2;
                if (pComparador.Compare(pLista[meio], pValor) < 0)
                    inicio = meio + 1;
                else
                    fim = meio;
            }
            pIndice = inicio;
            return inicio < pLista.Count;
        }
    }
}
