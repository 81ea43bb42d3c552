/*
 * Base class for DAL dispatchers. Each instance holds an IDALDados and lazily builds one
 * BaseTabelas over it, and derived classes run their procedures through AcessoTabelasJD.
 * DispatcherTransacionalJD.AddDispatcher replaces DALDados so that several dispatchers share one
 * transaction.
 */
using System;
using IXTEREN.Dados;

namespace TELVOVIO.BPOBack.DAL
{
    abstract class DispatcherBaseJD : IDispatcherBase
    {
        #region variables
        private IDALDados fDALDados;
        private BaseTabelas acessoTabela;
        private string codInstalacao;
        #endregion

        #region properties
        internal string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        public IDALDados DALDados
        {
            get
            {
                return fDALDados;
            }
            set
            {
                fDALDados = value;
            }
        }
        #endregion

        /// <summary>
        /// Maps null to DBNull.Value for database parameters and returns any other value unchanged.
        /// </summary>
        public object TratarValoresNulos(object obj)
        {
            if (obj != null) return (obj);
            else                
                return (System.DBNull.Value);
        }

        /// <summary>
        /// Retorna o objeto de acesso no banco de dados,
        /// caso não passe o ambiente pega o padrão
        /// </summary>
        /// <param name="pAmbiente">Ambiente que quer acessar</param>
        /// <returns>Objeto de acesso no banco de dados</returns>
        private BaseTabelas RetornaAcesso(String pAmbiente)
        {
            // The BaseTabelas is created once and cached, so DALDados must be set before the first
            // AcessoTabelasJD call. Later changes to DALDados or codInstalacao are not picked up.
            if (acessoTabela == null)
            {
                // An installation code takes precedence and is passed along with the environment
                // name. Otherwise, with a null DALDados, BaseTabelas builds one from the
                // environment name, for example BPOBACKEND.
                if (!string.IsNullOrEmpty(codInstalacao))
                {
                    acessoTabela = new BaseTabelas(DALDados, pAmbiente, codInstalacao);
                }
                else if (pAmbiente == "")
                {
                    acessoTabela = new BaseTabelas(DALDados);
                }
                else
                {
                    acessoTabela = new BaseTabelas(DALDados, pAmbiente);
                }
            }
            return acessoTabela;
        }

        /// <summary>
        /// Retorna o acesso para o ambiente BPOBACKEND
        /// </summary>
        internal BaseTabelas AcessoTabelasJD
        {
            get
            {
                return RetornaAcesso(Ambiente.SISTEMA_BPO);
            }
        }

        internal DispatcherBaseJD()
        {
        }

        internal DispatcherBaseJD(String pCodInstalacao)
        {
            this.codInstalacao = pCodInstalacao;
        }
    }
}
