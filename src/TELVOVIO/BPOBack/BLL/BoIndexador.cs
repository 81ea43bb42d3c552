/*
 * Business-layer facade for indexers: fetch one by code, list all, and insert or update from a
 * whole Indexador object. Each method creates a new DispatcherIndexador and forwards its argument
 * unchanged.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;

    public class BoIndexador
    {
        public Indexador ConsultarIndexador(int pCodigoIndexador)
        {
            DispatcherIndexador dispatcherIndexador = new DispatcherIndexador();

            return dispatcherIndexador.ConsultarIndexador(pCodigoIndexador);
        }

        public Indexadores ConsultarIndexadoresLista()
        {
            DispatcherIndexador dispatcherIndexador = new DispatcherIndexador();

            return dispatcherIndexador.ConsultarIndexadoresLista();
        }

        /// <summary>
        /// The object is handed over exactly as the caller built it; no field is checked or given a
        /// default here.
        /// </summary>
        public void IncluirIndexador(Indexador pIndexador)
        {
            DispatcherIndexador dispatcherIndexador = new DispatcherIndexador();
            dispatcherIndexador.IncluirIndexador(pIndexador);
        }

        public void AlterarIndexador(Indexador pIndexador)
        {
            DispatcherIndexador dispatcherIndexador = new DispatcherIndexador();
            dispatcherIndexador.AlterarIndexador(pIndexador);
        }
    }
}
