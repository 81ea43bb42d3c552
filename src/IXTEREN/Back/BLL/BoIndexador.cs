/*
 * Reads, inserts and updates indexers through a new DispatcherIndexador per call. The list call
 * takes no filter, and insert and update pass the whole Indexador object through unchanged, with
 * no validation here.
 */
using IXTEREN.Back.DML;
using IXTEREN.Back.DAL;

namespace IXTEREN.Back.BLL
{
    public class BoIndexador
    {
 
        public Indexador ConsultarIndexador(int pCodigoIndexador)
        {
            DispatcherIndexador lDispatcherIndexador = new DispatcherIndexador();
            return lDispatcherIndexador.ConsultarIndexador(pCodigoIndexador);
        }

   
        public Indexadores ConsultarIndexadoresLista()
        {
            DispatcherIndexador lDispatcherIndexador = new DispatcherIndexador();
            return lDispatcherIndexador.ConsultarIndexadoresLista();
        }


        public void IncluirIndexador(Indexador pIndexador)
        {
            DispatcherIndexador lDispatcherIndexador = new DispatcherIndexador();
            lDispatcherIndexador.IncluirIndexador(pIndexador);
        }

      
        public void AlterarIndexador(Indexador pIndexador)
        {
            DispatcherIndexador lDispatcherIndexador = new DispatcherIndexador();
            lDispatcherIndexador.AlterarIndexador(pIndexador);
        }

    }
}
