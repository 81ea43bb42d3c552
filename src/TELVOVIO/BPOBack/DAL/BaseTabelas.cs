using System;
using System.Data;
using IXTEREN.Dados;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Thin wrapper over IDALDados. Constructors that take an IDALDados prefer it and build one
    /// from the factory only when it is null; the others always build one.
    /// </summary>
    internal class BaseTabelas
    {
        #region variables
        //Atributo que recebe um novo DataBase
        internal IDALDados dados;
        #endregion

        #region Métodos Construtores e CodInstalacao
        //Construtor da classe BaseTabelas
        public BaseTabelas()
	    {
            dados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
	    }

        public BaseTabelas(String pNomeUDL)
        {
            dados = FactoryDados.CreateDALDados(pNomeUDL);
        }

        /// <summary>
        /// Passing in an existing IDALDados lets several tables share one connection and
        /// transaction.
        /// </summary>
        public BaseTabelas(IDALDados pDados)
        {
            if (pDados != null)
                dados = pDados;
            else
                dados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
        }

        public BaseTabelas(IDALDados pDados, String pNomeUDL)
        {
            if (pDados != null)
                dados = pDados;
            else
                dados = FactoryDados.CreateDALDados(pNomeUDL);
        }

        public BaseTabelas(IDALDados pDados, String uDL, String pCodInstalacao)
        {
            if (pDados != null)
                dados = pDados;
            else
                dados = FactoryDados.CreateDALDados(uDL, pCodInstalacao);
        }

        /// <summary>
        /// Construtor da Classe BaseTabelas.
        /// </summary>
        /// <param name="pDados">Atributo que recebe um DataBase Provider.</param>
        /// <param name="pNomeSistema">Nome do arquivo UDL (Sem a extensão).</param>
        /// <param name="pTipoDeRecuperacaoUsuarioSenhaBase">Tipo de recuperação do usuário e senha da base.</param>
        /// <param name="pCodigoBackOffice">Código Backoffice</param>
        /// <param name="pTpBase">Tipo da base de conexão</param>
        public BaseTabelas(IDALDados pDados, String pNomeSistema, String pTipoDeRecuperacaoUsuarioSenhaBase, String pCodigoBackOffice, tpBaseConexao pTpBase)
        {
            if (pDados != null) dados = pDados;
            else dados = FactoryDados.CreateDALDados(pNomeSistema, pTipoDeRecuperacaoUsuarioSenhaBase, pCodigoBackOffice, pTpBase);
        }
        #endregion

        #region Métodos Auxiliares
        /// <summary>
        /// Returns true only when the command reports 0.
        /// </summary>
        public bool GravarRegistro(String pRequisicao, ref object[] pChave)
        {
            if (dados.ExecuteCmd(pRequisicao, ref pChave) == 0) return true;
            else return false;
        }

        public DataSet ObterRegistros(String pRequisicao, ref Object[] pChave)
        {
            return dados.GetDataSet(pRequisicao, ref pChave);
        }

        public DataSet ObterRegistros(String pRequisicao, ref Object[] pChave, Int32 pTimeOut)
        {
            return dados.GetDataSet(pRequisicao, ref pChave, pTimeOut);
        }

        public DataSet ObterRegistros(String pRequisicao, String[] pParamName, ref Object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            return dados.GetDataSetSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
        }

        public int ExecutarRequisicao(String pRequisicao, ref Object[] pChave)
        {
            return dados.ExecuteCmd(pRequisicao, ref pChave);
        }

        public void ExecutarRequisicao(String pRequisicao, String[] pParamName, ref Object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {
            dados.ExecuteCmdSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);
        }

        public void ExecutarQuery(string pSQL)
        {
            dados.ExecuteCmdSemValidacao2(pSQL);
        }

        /// <summary>
        /// Same test as GravarRegistro: true only when the command returns 0.
        /// </summary>
        public bool VerificarExistenciaDeRegistro(String pRequisicao, ref Object[] pChave)
        {
            if (dados.ExecuteCmd(pRequisicao, ref pChave) == 0) return true;
            else return false;
        }

        #endregion
    }
}
