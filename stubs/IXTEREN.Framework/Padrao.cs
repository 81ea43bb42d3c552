// Stand-in for the maker's framework namespaces IXTEREN.Padrao.*, written from IXTEREN.Back's calls:
// only the members that the library calls.
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Dados;

namespace IXTEREN.Padrao.DAL
{
    /// <summary>
    /// Dispatcher que recebe o acesso a dados de fora (transação compartilhada).
    /// </summary>
    public interface IDispatcherBase
    {
        IDALDados DALDados { get; set; }
    }
}

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Exportação de dados em CSV.
    /// </summary>
    public interface IExtrairDadosCSV
    {
        DataSet GetDataSetToCSV(string pLoginUsuario);
    }
}

namespace IXTEREN.Padrao.Exceptions
{
    /// <summary>
    /// Aviso ao usuário; a mensagem inclui as ações necessárias acrescentadas.
    /// </summary>
    public class MsgWarningException : Exception
    {
        private readonly List<string> acoesNecessarias = new List<string>();

        public MsgWarningException(string pMensagem) : base(pMensagem)
        {
        }

        public void AddAcaoNecessaria(string pAcao)
        {
            acoesNecessarias.Add(pAcao);
        }

        public override string Message
        {
            get { return acoesNecessarias.Count == 0 ? base.Message : base.Message + " " + string.Join(" ", acoesNecessarias); }
        }
    }

    /// <summary>
    /// Registro não encontrado.
    /// </summary>
    public class NotFoundException : Exception
    {
        public NotFoundException(string pMensagem) : base(pMensagem)
        {
        }
    }

    /// <summary>
    /// Erro interno do servidor.
    /// </summary>
    public class InternalServerErrorException : Exception
    {
        public InternalServerErrorException(string pMensagem) : base(pMensagem)
        {
        }
    }
}
