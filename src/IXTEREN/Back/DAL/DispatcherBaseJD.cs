using System;
using System.Collections.Generic;

using IXTEREN.Dados;
using IXTEREN.Padrao.DAL;
using IXTEREN.Util.DAL;

using IXTEREN.Util.DML;
using IXTEREN.Padrao.DML;
using IXTEREN.Padrao.Exceptions;


namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Base of all dispatchers; it lazily creates one BaseTabelas from DALDados and the system
    /// type.
    /// </summary>
    internal abstract class DispatcherBaseJD : IDispatcherBase
    {
        protected readonly TiposSistema _tipoSistema;

        #region Atributos da Classe
        private IDALDados fDALDados;
        private BaseTabelas acessoTabela;
        private string codInstalacao;
        #endregion

        #region Métodos Get/Set

        internal string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        public IDALDados DALDados
        {
            get { return fDALDados; }
            set { fDALDados = value; }
        }

        /// <summary>
        /// Trata se o valor for null colocando DBNull.Value
        /// </summary>
        public static object TratarValoresNulos(object obj)
        {
            return obj ?? DBNull.Value;
        }

        /// <summary>
        /// Trata se o valor for null colocando DBNull.Value
        /// </summary>
        public static object[] TratarValoresNulos(object[] objects)
        {
            List<object> retorno = new List<object>();

            foreach (var obj in objects)
            {
                retorno.Add(TratarValoresNulos(obj));
            }

            return retorno.ToArray();
        }

        /// <summary>
        /// CARTAO and CONSIG have their own names; every other type, including the default, falls
        /// back to SISTEMA_IXTEREN_BACK.
        /// </summary>
        internal string NomeUDLSistema
        {
            get
            {
                return
                    _tipoSistema == TiposSistema.TPSistemaCARTAO ? Ambiente.SISTEMA_IXTEREN_BACK_CARTAO :
                    _tipoSistema == TiposSistema.TPSistemaCONSIG ? Ambiente.SISTEMA_IXTEREN_BACK_CONSIG :
                    Ambiente.SISTEMA_IXTEREN_BACK;
            }
        }
        internal BaseTabelas AcessoTabelasIXTEREN
        {
            get
            {
                return RetornaAcesso(NomeUDLSistema);
            }
        }
        #endregion

        #region Métodos
        private BaseTabelas RetornaAcesso(string pAmbiente)
        {
            // Created once and cached, so a DALDados assigned after the first access is not picked
            // up.
            if (acessoTabela == null)
            {
                // NomeUDLSistema never returns an empty string, so this branch cannot be reached
                // from AcessoTabelasIXTEREN.
                if (pAmbiente == string.Empty)
                {
                    throw new InternalServerErrorException("Tipo de produto não definido! Favor contatar o administrador do sistema!");
                }
                else
                {
                    acessoTabela = new BaseTabelas(DALDados, pAmbiente);
                }
            }
            return acessoTabela;
        }
        #endregion

        #region Construtores
        internal DispatcherBaseJD()
        {

        }
        /// <summary>
        /// Responsável por identificar automaticamente o DALDados a ser usado
        /// </summary>
        /// <param name="pTipoSistema">Tipo de Sistema.</param>
        internal DispatcherBaseJD(TiposSistema pTipoSistema)
        {
            _tipoSistema = pTipoSistema;
        }
        #endregion Construtores
    }
}
