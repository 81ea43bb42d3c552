using IXTEREN.Dados;
using IXTEREN.Padrao.DAL;
using IXTEREN.Padrao.DML;
using IXTEREN.Util.DML;

namespace IXTEREN.Back.DAL
{
    ///-----------------------------------------
    /// <summary>
    /// Classe pra ser utilizado para transações. <br />
    /// Sempre inserir nessa classe o seu assync, pois ele abre nova abertura de conexão e nao roda dentro de uma transação<br />
    /// Depois de usar os métodos da classe executa os seguintes comandos:<br />
    /// BeginTrans(); <br />
    /// Metodos Sobrepostos <br />
    /// Commit(); | Rollback();<br />
    /// </summary>
    ///-----------------------------------------
    internal class DispatcherTransacionalJD : DispatcherBaseJD
    {
        #region Construtores

        /// <summary>
        /// Always uses the generic back-end connection, whatever the caller's system.
        /// </summary>
        public DispatcherTransacionalJD()
        {
            DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_IXTEREN_BACK);
        }

        public DispatcherTransacionalJD(TiposSistema tiposSistema)
        {
            // RE_CONSIG shares the CONSIG connection, and PORTAL or any unknown type uses the
            // generic one.
            switch (tiposSistema)
            {
                case TiposSistema.TPSistemaCARTAO:
                    DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_IXTEREN_BACK_CARTAO);
                    break;

                case TiposSistema.TPSistemaCONSIG:
                case TiposSistema.TPSistemaRE_CONSIG:
                    DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_IXTEREN_BACK_CONSIG);
                    break;

                case TiposSistema.TPSistemaPORTAL:
                default:
                    DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_IXTEREN_BACK);
                    break;
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Must be called before the dispatcher first touches AcessoTabelasIXTEREN, because that
        /// caches a BaseTabelas bound to the DALDados it had at that moment.
        /// </summary>
        public void AddDispatcher(IDispatcherBase pDsp)
        {
            pDsp.DALDados = DALDados;
        }

        /// <summary>
        /// Inicia a transação.
        /// </summary>
        public void BeginTrans()
        {
            // Call only after every dispatcher that takes part has been added through
            // AddDispatcher.
            DALDados.BeginTrans();
        }

        /// <summary>
        /// Salva as alterações
        /// </summary>
        public void Commit()
        {
            DALDados.Commit();
        }

        /// <summary>
        /// Cancela as alterações da transação atual.
        /// </summary>
        public void Rollback()
        {
            DALDados.Rollback();
        }
        #endregion
    }


}
