/*
 * Business-layer facade for FIDC records. It offers lookup by code, the full list, a name-filtered
 * paged list with a matching count, insert and update. Every method creates its own DispatcherFIDC
 * and returns or forwards the dispatcher's result unchanged, so nothing is shared between calls.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;

    public class BoFIDC
    {
        public FIDC ConsultarFIDC(int pCodigo)
        {
            DispatcherFIDC dispatcherFIDC = new DispatcherFIDC();

            return dispatcherFIDC.ConsultarFIDC(pCodigo);
        }

        public FIDCs ConsultarListaFIDC()
        {
            DispatcherFIDC dispatcherFIDC = new DispatcherFIDC();

            return dispatcherFIDC.ConsultarListaFIDC();
        }

        /// <summary>
        /// Returns one page filtered by name, beginning at pStartRow and holding at most pMaxRows
        /// entries. Pair it with ConsultarListaFIDCQtdPaginada using the same pNomeFIDC so the
        /// total count agrees with the pages.
        /// </summary>
        public FIDCs ConsultarListaFIDCPaginada(string pNomeFIDC, int pStartRow, int pMaxRows)
        {
            DispatcherFIDC dispatcherFIDC = new DispatcherFIDC();

            return dispatcherFIDC.ConsultarListaFIDCPaginada(pNomeFIDC, pStartRow, pMaxRows);
        }

        /// <summary>
        /// Counts the rows matching the same name filter as the paged query, without returning
        /// them.
        /// </summary>
        public int ConsultarListaFIDCQtdPaginada(string pNomeFIDC)
        {
            DispatcherFIDC dispatcherFIDC = new DispatcherFIDC();

            return dispatcherFIDC.ConsultarListaFIDCQtdPaginada(pNomeFIDC);
        }

        /// <summary>
        /// No code is passed here, only the descriptive and bank fields. AlterarFIDC takes pCodigo
        /// in addition to the same nine fields.
        /// </summary>
        public void IncluirFIDC(string pNome, string pCNPJ, string pBanco, string pAgencia, string pConta, string pEndereco, string pCidade, string pUf, string pCep)
        {
            DispatcherFIDC dispatcherFIDC = new DispatcherFIDC();

            dispatcherFIDC.IncluirFIDC(pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep);
        }

        public void AlterarFIDC(int pCodigo, string pNome, string pCNPJ, string pBanco, string pAgencia, string pConta, string pEndereco, string pCidade, string pUf, string pCep)
        {
            DispatcherFIDC dispatcherFIDC = new DispatcherFIDC();

            dispatcherFIDC.AlterarFIDC(pCodigo, pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep);
        }
    }
}
