/*
 * Declares an attribute that tags a field with a file name, and a key/value row type, grouped in a
 * list, that holds parameters for the file given by IdArquivo.
 */
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// AttributeTargets.Field limits this attribute to fields, such as enum members; placing it on
    /// a class or property fails to compile.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class ArquivoModeloAttribute : System.Attribute
    {
        public string NomeArquivo { get; }

        public ArquivoModeloAttribute(string nomeArquivo)
        {
            NomeArquivo = nomeArquivo;
        }
    }

    public class ArquivosParametros : List<ArquivoParametro>
    {
        public ArquivosParametros() : base() { }
    }

    public class ArquivoParametro
    {
        public int IdArquivo { get; set; }

        public int Sequencial { get; set; }

        public string Chave { get; set; }
        public string Valor { get; set; }
    }
}
