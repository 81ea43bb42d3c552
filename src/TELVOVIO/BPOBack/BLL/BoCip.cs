using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio da entidade CIP.
    /// </summary>
    public class BoCip
    {
        /// <summary>
        /// Método que retorna a lista de Convênio CIP de um determinado empregador.
        /// </summary>
        /// <returns>Convênio CIP</returns>
        public CipConvenio ConsultarCipEmpregador(int pCodigoEmpregador)
        {
            // The BLL method name differs from the dispatcher method it calls,
            // ConsultarConvenioCIPEmpregador.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            return Dispatcher.ConsultarConvenioCIPEmpregador(pCodigoEmpregador);
        }


        /// <summary>
        /// Paged list of institution-level CIP agreements. Paging is done by the dispatcher.
        /// </summary>
        public CipPadraoIFs ConsutarCipPadraoIf(int pStartRow, int pMaxRows)
        {
            DispatcherCIP Dispatcher = new DispatcherCIP();
            return Dispatcher.ConsutarCipPadraoIf(pStartRow, pMaxRows);
        }

        /// <summary>
        /// Método que retorna a lista paginada de Convênio CIP.
        /// </summary>
        /// <returns>Convênio CIP</returns>
        public CipConvenios ConsultarCip_ListaPaginada(int pStartRow, int pMaxRows)
        {
            // Paged list of employer-level CIP agreements. The paging values are passed through
            // unchanged.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            return Dispatcher.ConsultarCip_ListaPaginada(pStartRow, pMaxRows);
        }

        /// <summary>
        /// Loads a single institution agreement by its identifier.
        /// </summary>
        public CipPadraoIF CarregarCipPadraoIf(int pIdConvCipIf)
        {
            DispatcherCIP Dispatcher = new DispatcherCIP();
            return Dispatcher.CarregarCipPadraoIf(pIdConvCipIf);
        }


        /// <summary>
        /// Método que retorna o Convênio CIP.
        /// </summary>
        /// <returns>Convênio CIP</returns>
        public CipConvenio ConsultarConvenioCIP(int pIdConvCip)
        {
            DispatcherCIP Dispatcher = new DispatcherCIP();
            return Dispatcher.ConsultarConvenioCIP(pIdConvCip);
        }

        /// <summary> 
        /// Método para atualizar convênio de CIP de determinada instituição
        /// </summary>
        /// <param name="cipPadraoIf">Objeto contendo os dados do Convênio CIP.</param>
        public void AlterarConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            // Institution-level and employer-level agreements use separate methods and separate
            // entity types.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            Dispatcher.AlterarConvenioCipIf(cipPadraoIf);
        }


        /// <summary>
        /// Método para atualizar convênio de CIP de determinado empregador
        /// </summary>
        /// <param name="cipConvenio">Objeto contendo os dados do Convênio CIP.</param>
        public void AlterarConvenioCIP(CipConvenio cipConvenio)
        {
            // Updates the employer agreement described by the object passed in.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            Dispatcher.AlterarConvenioCIP(cipConvenio);
        }


        /// <summary>
        /// Método para inclusão de convênio de convênio de CIP de uma instituição.
        /// </summary>
        /// <param name="cipPadraoIf">Objeto contendo os dados do Convênio CIP.</param>
        public void IncluirConvenioCipIf(CipPadraoIF cipPadraoIf)
        {
            // Inserts an institution agreement. Nothing is checked for duplicates at this layer.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            Dispatcher.IncluirConvenioCipIf(cipPadraoIf);
        }

        /// <summary>
        /// Método para inclusão de convênio de CIP de um empregador.
        /// </summary>
        /// <param name="cipConvenio">Objeto contendo os dados do Convênio CIP.</param>
        public void IncluirConvenioCIP(CipConvenio cipConvenio)
        {
            // Inserts an employer agreement as given.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            Dispatcher.IncluirConvenioCIP(cipConvenio);
        }

        /// <summary>
        /// Método para excluir convênio de CIP de um empregador.
        /// </summary>
        /// <param name="idTabCip">Identificador do Convênio CIP.</param>
        public void ExcluirConvenioCIP(int idTabCip)
        {
            // Deletes by identifier. There is no matching delete for institution agreements in
            // this class.
            DispatcherCIP Dispatcher = new DispatcherCIP();
            Dispatcher.ExcluirConvenioCIP(idTabCip);
        }
    }
}
