using IXTEREN.Dados;
using IXTEREN.Util.Tipos;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Dispatcher Transacional usado para controlar as transações alocadas e gerenciar o commit.
    /// </summary>
    class DispatcherTransacionalJD : DispatcherBaseJD
    {
        #region Construtor
        public DispatcherTransacionalJD()
        {
            DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Add um dispatcher na transação para que todos utilizem a mesma transação.
        /// </summary>
        /// <param name="pDsp">Dispatcher a ser add no contexto da transação.</param>
        public void AddDispatcher(IDispatcherBase pDsp)
        {
            pDsp.DALDados = this.DALDados;
        } //fim do AddDispatcher

        /// <summary>
        /// Inicia uma nova transação.
        /// </summary>
        public void BeginTrans()
        {
            this.DALDados.BeginTrans();
        } //fim do BeginTrans

        /// <summary>
        /// Finaliza/Confirma uma transação.
        /// </summary>
        public void Commit()
        {
            this.DALDados.Commit();
        } //fim do Commit

        /// <summary>
        /// Desfaz todas as alterações efetuadas dentro da transação.
        /// </summary>
        public void Rollback()
        {
            this.DALDados.Rollback();
        } //fim do Rollback
        #endregion
    }
}
