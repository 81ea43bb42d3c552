// Stand-in for the maker's framework namespaces IXTEREN.Util.Tipos, IXTEREN.Util.DML and IXTEREN.Util.Atributos,
// written from IXTEREN.Back's calls: only the members that the library calls.
using System;
using System.ComponentModel;
using System.Reflection;

namespace IXTEREN.Util.Tipos
{
    /// <summary>
    /// Extensões de data.
    /// </summary>
    public static class DateExtensions
    {
        /// <summary>
        /// Último dia do mês da data.
        /// </summary>
        public static DateTime LastDayOfThisMonth(this DateTime pData)
        {
            return new DateTime(pData.Year, pData.Month, DateTime.DaysInMonth(pData.Year, pData.Month));
        }
    }

    /// <summary>
    /// Extensões de enumerados marcados com DefaultValue.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// O DefaultValue do membro (o seu nome, quando não tem).
        /// </summary>
        public static string ToDefaultValue(this Enum pValor)
        {
            FieldInfo campo = pValor.GetType().GetField(pValor.ToString());
            DefaultValueAttribute atributo = campo == null ? null : campo.GetCustomAttribute<DefaultValueAttribute>();
            return atributo == null ? pValor.ToString() : Convert.ToString(atributo.Value);
        }

        /// <summary>
        /// O membro cujo DefaultValue é o valor dado (o padrão do enumerado, quando nenhum).
        /// </summary>
        public static T GetEnumValueFromDefaultValue<T>(this string pValor)
        {
            foreach (FieldInfo campo in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DefaultValueAttribute atributo = campo.GetCustomAttribute<DefaultValueAttribute>();
                if (atributo != null && Convert.ToString(atributo.Value) == pValor)
                    return (T)campo.GetValue(null);
            }
            return default(T);
        }
    }
}

namespace IXTEREN.Util.DML
{
    /// <summary>
    /// Sistema (produto) cujo banco é usado. O padrão usa o banco geral do back-office.
    /// </summary>
    public enum TiposSistema
    {
        TPSistemaPORTAL = 0,
        TPSistemaCARTAO = 1,
        TPSistemaCONSIG = 2,
        TPSistemaRE_CONSIG = 3
    }
}

namespace IXTEREN.Util.Atributos
{
    /// <summary>
    /// Código de acesso de uma rotina e as páginas que a servem.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RotaRotinaAttribute : Attribute
    {
        public string CodigoAcesso { get; }
        public string[] Paginas { get; }

        public RotaRotinaAttribute(string pCodigoAcesso, params string[] pPaginas)
        {
            CodigoAcesso = pCodigoAcesso;
            Paginas = pPaginas;
        }
    }
}
