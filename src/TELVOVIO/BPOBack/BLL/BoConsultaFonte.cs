using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para Consulta Fonte.
    /// </summary>
    public class BoConsultaFonte
    {
        /// <summary>
        /// Método para incluir uma consulta da fonte do RPF.
        /// </summary>
        /// <param name="pCodigoPromotora">Código da Promotora</param>
        /// <param name="pCodigoLoja">Código da Loja</param>
        /// <param name="pUsuario">Usuário logado no Sistema</param>
        /// <param name="pCodigoPlano">Plano de Cálculo Utilizado</param>
        /// <param name="pSequencial">Número Sequencial de Consulta</param>
        /// <param name="pValidadePlano">Data de Referência do Plano</param>
        /// <param name="pTipoConsultaFonte">Tipo de Consulta na Fonte (CPF ou Login)</param>
        /// <param name="pMetodo">Método de Consulta Utilizado (Habitacional, Margem, Automóveis)</param>
        /// <param name="pChave1">Chave de Pesquisa (CPF do Cliente ou Login do Usuário)</param>
        /// <param name="pChave2">Valor da Entrada do Cliente</param>
        /// <param name="pChave3">Valor de Renda do Cliente</param>
        public void IncluirConsulta(int pCodigoPromotora, int pCodigoLoja, string pUsuario, int pCodigoPlano, int pSequencial, string pValidadePlano, TipoConsultaFonte pTipoConsultaFonte, MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            // Three generic string keys carry values whose meaning depends on pTipoConsultaFonte
            // and pMetodo.
            DispatcherConsultaFonte Dispatcher = new DispatcherConsultaFonte();
            Dispatcher.IncluirConsulta(pCodigoPromotora, pCodigoLoja, pUsuario, pCodigoPlano, pSequencial, pValidadePlano, pTipoConsultaFonte, pMetodo, pChave1, pChave2, pChave3);
        }

        /// <summary>
        /// Método para encontrar uma consulta na Base RPF.
        /// </summary>
        /// <param name="pCodigoPromotora">Código da Promotora</param>
        /// <param name="pCodigoLoja">Código da Loja</param>
        /// <param name="pTipoConsultaFonte">Tipo de Consulta na Fonte (CPF ou Login)</param>
        /// <param name="pMetodo">Método de Consulta Utilizado (Habitacional, Margem, Automóveis)</param>
        /// <param name="pChave1">Chave de Pesquisa (CPF do Cliente ou Login do Usuário)</param>
        /// <param name="pChave2">Valor da Entrada do Cliente</param>
        /// <param name="pChave3">Valor de Renda do Cliente</param>
        /// <returns>Lista das Últimas Consultas com os Critérios Informados</returns>
        public ConsultaFonte ConsultarBase(int pCodigoPromotora, int pCodigoLoja, TipoConsultaFonte pTipoConsultaFonte, MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            // pChave1, pChave2 and pChave3 must hold the same kind of values they had when the
            // query was included, or the lookup will not match it.
            DispatcherConsultaFonte Dispatcher = new DispatcherConsultaFonte();
            return Dispatcher.ConsultarBase(pCodigoPromotora, pCodigoLoja, pTipoConsultaFonte, pMetodo, pChave1, pChave2, pChave3);
        }

        /// <summary>
        /// Looks up a stored query directly by its identifier.
        /// </summary>
        public ConsultaFonte ConsultarID(int pIDConsulta)
        {
            DispatcherConsultaFonte Dispatcher = new DispatcherConsultaFonte();
            return Dispatcher.ConsultarID(pIDConsulta);
        }        

        /// <summary>
        /// Método para encontrar uma consulta na Base RPF.
        /// </summary>
        /// <param name="pLoginUsuario">Login do Usuário realizando a consulta</param>
        /// <param name="pCodigoPromotora">Código da Promotora</param>        
        /// <param name="pUsuario">Usuario do Sistema (Múltiplos, separados por ;)</param>        
        /// <param name="pMetodo">Método de Consulta Utilizado (Habitacional, Margem, Automóveis)</param>
        /// <param name="pChave1">Chave de Pesquisa (CPF do Cliente ou Login do Usuário)</param>
        /// <param name="pChave2">Valor da Margem para Busca (Sim ou Não)</param>
        /// <param name="pChave3">Data da Consulta (Filtro Inicial)</param>
        /// <returns>Lista das Últimas Consultas com os Critérios Informados</returns>
        public ConsultasFonte ConsultarListaDeConsultas(string pLoginUsuario, int pCodigoPromotora, string pUsuario, MetodoConsultaFonte pMetodo, string pChave1, string pChave2, string pChave3)
        {
            // pUsuario may hold several users separated by ';', and the dispatcher receives it as
            // a single string.
            DispatcherConsultaFonte Dispatcher = new DispatcherConsultaFonte();
            return Dispatcher.ConsultarListaDeConsultas(pLoginUsuario, pCodigoPromotora, pUsuario, pMetodo, pChave1, pChave2, pChave3);
        }

    }
}
