using IXTEREN.Back.DAL;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Interface a ser implementada pelas classes que usam a tabela de parâmetros. Esta tabela é
    /// de apoio de execução de procedures no BackOffice
    /// </summary>
    public interface IParametroRotina
    {
        /// <summary>
        /// Retorna o nome da rotina onde os parâmetros estão sendo usados. Este nome poderá
        /// ser usado para separação dos parâmetros de propósitos distintos de cada rotina.
        /// </summary>
        string NomeRotina { get;  }

        /// <summary>
        /// Retorna o número sequencial (começando em 1) do parâmetro na rotina. Serve de auxílio
        /// na organização da interface entre rotina x parâmetros. O número sequencial deverá ser um
        /// valor entre 1 e 10. O número sequencial deverá ser o mesmo em caso de tipos de parâmetros com
        /// aplicações do mesmo contexto. (Ex: maxlinhastela pode ser o número 1 e as rotinas de envio podem ter este
        /// mesmo identificador, indicando que são parâmetros do mesmo contexto e igual)
        /// </summary>
        int NumeroSequencial { get;  }

        /// <summary>
        /// Retorna o identificador (insensitive) de qual é o objetivo para a variável de parâmetro. O tamanho
        /// máximo deste identificador é de 30 caracteres.
        /// </summary>
        string NomeParametro { get;  }

        /// <summary>
        /// Retorna um campo texto de alguns caracteres de explicação básica do que é o parâmetro
        /// </summary>
        string DescricaoParametro { get;  }

        /// <summary>
        /// Implementa o conteúdo do parâmetro flexível. 
        /// </summary>
        string Conteudo { get; }

    }
}
