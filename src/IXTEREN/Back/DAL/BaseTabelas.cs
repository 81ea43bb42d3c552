using System.Data;
using System.Collections.Generic;

using IXTEREN.Dados;
using IXTEREN.Padrao.DML;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Thin wrapper over IDALDados; an injected instance takes priority over building one from the
    /// system name.
    /// </summary>
    internal class BaseTabelas
    {
        #region Atributos da Classe BaseTabelas
        internal IDALDados dados;
        #endregion

        #region Construtores
        public BaseTabelas(IDALDados pDados, string pNomeUDL)
        {
            // Reusing the injected pDados keeps the call inside the caller's connection and
            // transaction.
            if (pDados != null)
            {
                dados = pDados;
                return;
            }

            dados = FactoryDados.CreateDALDados(pNomeUDL);
        }

        public BaseTabelas(IDALDados pDados, string pNomeUDL, string pCodInstalacao)
        {
            if (pDados != null)
            {
                dados = pDados;
                return;
            }

            dados = FactoryDados.CreateDALDados(pNomeUDL, pCodInstalacao);
        }

        public BaseTabelas(IDALDados pDados, string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase)
        {

            if (pDados != null)
            {
                dados = pDados;
                return;
            }

            dados = FactoryDados.CreateDALDados(pNomeSistema, pTipoDeRecuperacaoUsuarioSenhaBase, pCodigoBackOffice, pTpBase);
        }
        #endregion

        #region Métodos de ExcecaoSqlIXTEREN
        /// <summary>
        /// True only when ExecuteCmd returns exactly 0; any other return code gives false.
        /// </summary>
        public bool GravarRegistro(string pRequisicao, ref object[] pChave)
        {
            if (dados.ExecuteCmd(pRequisicao, ref pChave) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public DataSet ObterRegistros(string pRequisicao, ref object[] pChave)
        {
            return dados.GetDataSet(pRequisicao, ref pChave);
        }

        public DataSet ObterRegistros(string pRequisicao, ref object[] pChave, int pTimeOut)
        {
            return dados.GetDataSet(pRequisicao, ref pChave, pTimeOut);
        }

        /// <summary>
        /// Named-parameter overload that uses GetDataSetSemValidacao, unlike the positional one.
        /// </summary>
        public DataSet ObterRegistros(string pRequisicao, string[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            return dados.GetDataSetSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
        }

        public int ExecutarRequisicao(string pRequisicao, ref object[] pChave)
        {
            return dados.ExecuteCmd(pRequisicao, ref pChave);
        }

        /// <summary>
        /// The return code is discarded; output values come back only through pValor.
        /// </summary>
        public void ExecutarRequisicao(string pRequisicao, string[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            dados.ExecuteCmdSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
        }

        public void ExecutarQuery(string pSQL)
        {
            dados.ExecuteCmdSemValidacao2(pSQL);
        }

        /// <summary>
        /// Has the same logic as GravarRegistro; despite the name, 0 means success, not that a
        /// record exists.
        /// </summary>
        public bool VerificarExistenciaDeRegistro(string pRequisicao, ref object[] pChave)
        {
            if (dados.ExecuteCmd(pRequisicao, ref pChave) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Executa a requisição e retorna um IDataReader.<br />
        /// Atenção: 'pCodRetorno' tem que ser uma das variaveis passadas nos parâmetros.
        /// </summary>
        /// <param name="pProcName">Nome da requisição.</param>
        /// <param name="pParamName">Nome da variável.</param>
        /// <param name="pValor">Valor da variável.</param>
        /// <param name="pTipo">Tipos das variáveis.</param>
        /// <param name="pDirecao">Direction das variáveis.</param>
        /// <param name="codRetorno">Código de retorno do 'pCodRetorno'.</param>
        /// <returns>IDataReader da execução</returns>
        public IDataReader ExecuteReader(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao, int timeOut, out int codRetorno)
        {
            // The reader keeps the connection open; the caller must call CloseConnection after
            // reading it.
            return dados.ExecuteReader_REQUER_CLOSE_CONNECTION(pProcName, pParamName, ref pValor, pTipo, pDirecao, timeOut, out codRetorno);
        }

        /// <summary>
        /// Copia a partir do IDataReader usado na função 'ExecuteReader' para a tabela 'pTableName'.<br />
        /// pColumnMapping: [Nome da coluna na tabela de destino], [Nome da coluna no IDataReader].<br />
        /// pBatchSize e pCopyTimeout: valores padrões.
        /// </summary>
        /// <param name="pTableName">Tabela de destino.</param>
        /// <param name="pColumnMappings">Dicionario que faz o mapping das colunas.</param>
        /// <param name="pDataReader">O referido IDataReader.</param>
        public void ExecuteBulkCopy(string pTableName, Dictionary<string, string> pColumnMappings, IDataReader pDataReader, int pBatchSize, int pCopyTimeout)
        {
            dados.ExecuteBulkCopy(pTableName, pColumnMappings, pDataReader, pBatchSize, pCopyTimeout);
        }

        /// <summary>
        /// Usar sempre que usar algum método tipo 'ExecuteReader_REQUER_CLOSE_CONNECTION' para fechar a conexão.
        /// </summary>
        public void CloseConnection()
        {
            dados.CloseConnection();
        }
        #endregion
    }
}
