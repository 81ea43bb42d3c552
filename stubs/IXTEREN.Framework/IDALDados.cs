// Stand-in for the maker's framework IXTEREN.Dados (IDALDados), written from its callers in IXTEREN.Back: only the members they call.
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Acesso a dados por procedures. Os valores posicionais vão aos parâmetros da procedure na ordem; os de saída
    /// voltam às mesmas posições do array. Cada SELECT da procedure é uma tabela do DataSet.
    /// </summary>
    public interface IDALDados
    {
        #region Parâmetros posicionais
        /// <summary>
        /// Executa a procedure e retorna o seu código de retorno (0 quando ela não tem).
        /// </summary>
        int ExecuteCmd(string pProc, ref object[] pParams);

        /// <summary>
        /// Executa a procedure sem parâmetros.
        /// </summary>
        DataSet GetDataSet(string pProc);

        DataSet GetDataSet(string pProc, ref object[] pParams);

        /// <summary>
        /// Como GetDataSet, com o timeout do comando em segundos.
        /// </summary>
        DataSet GetDataSet(string pProc, ref object[] pParams, int pTimeOut);
        #endregion

        #region Parâmetros nomeados
        DataSet GetDataSetSemValidacao(string pProc, string[] pNames, ref object[] pValues, DbType[] pTypes, ParameterDirection[] pDirs);

        int ExecuteCmdSemValidacao(string pProc, string[] pNames, ref object[] pValues, DbType[] pTypes, ParameterDirection[] pDirs);

        /// <summary>
        /// Envia o texto SQL como foi dado.
        /// </summary>
        void ExecuteCmdSemValidacao2(string pSql);

        /// <summary>
        /// Deixa a conexão aberta com o leitor: chamar CloseConnection depois de lê-lo.
        /// </summary>
        IDataReader ExecuteReader_REQUER_CLOSE_CONNECTION(string pProc, string[] pNames, ref object[] pValues, DbType[] pTypes, ParameterDirection[] pDirs, int pTimeout, out int pCodRetorno);

        /// <summary>
        /// Copia as linhas do leitor para a tabela (coluna de destino → coluna do leitor).
        /// </summary>
        void ExecuteBulkCopy(string pTable, Dictionary<string, string> pColumnMappings, IDataReader pReader, int pBatchSize, int pCopyTimeout);

        void CloseConnection();
        #endregion

        #region Transação
        /// <summary>
        /// Até Commit ou Rollback, toda chamada desta instância usa a mesma conexão e transação.
        /// </summary>
        void BeginTrans();

        void Commit();

        void Rollback();
        #endregion
    }
}
