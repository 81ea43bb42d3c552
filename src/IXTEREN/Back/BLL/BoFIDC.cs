using IXTEREN.Back.DML;
using IXTEREN.Back.DAL;

namespace IXTEREN.Back.BLL
{
    /// <summary>
    /// Investment funds (FIDC).
    /// </summary>
    public class BoFIDC
    {
        /// <summary>
        /// Consultar FIDC.
        /// </summary>
        public FIDC ConsultarFIDC(int pCodigo)
        {
            // Loads one fund by its code.
            DispatcherFIDC lDispatcherFIDC = new DispatcherFIDC();
            return lDispatcherFIDC.ConsultarFIDC(pCodigo);
        }


        /// <summary>
        /// Consultar Lista FIDC.
        /// </summary>
        public FIDCs ConsultarListaFIDC()
        {
            // Lists all funds without paging.
            DispatcherFIDC lDispatcherFIDC = new DispatcherFIDC();
            return lDispatcherFIDC.ConsultarListaFIDC();
        }



        /// <summary>
        /// Consultar Lista FIDC Paginada.
        /// </summary>
        public FIDCs ConsultarListaFIDCPaginada(string pNomeFIDC, int pStartRow, int pMaxRows)
        {
            // The name filter must match the one given to the count method for paging to be
            // consistent.
            DispatcherFIDC lDispatcherFIDC = new DispatcherFIDC();
            return lDispatcherFIDC.ConsultarListaFIDCPaginada(pNomeFIDC, pStartRow, pMaxRows);
        }



        /// <summary>
        /// Consultar Quantidade de Registros
        /// </summary>
        /// <returns>Retorna a quantidade de registros da consulta.</returns>
        public int ConsultarListaFIDCQtdPaginada(string pNomeFIDC)
        {
            // Returns the total row count for the paged list with the same name filter.
            DispatcherFIDC lDispatcherFIDC = new DispatcherFIDC();
            return lDispatcherFIDC.ConsultarListaFIDCQtdPaginada(pNomeFIDC);
        }



        /// <summary>
        /// Incluir FIDC
        /// </summary>
        /// <param name="pNome">Nome FIDC</param>
        /// <param name="pCNPJ">CNPJ</param>
        /// <param name="pBanco">Banco</param>
        /// <param name="pAgencia">Agencia</param>
        /// <param name="pConta">Conta</param>
        /// <param name="pEndereco">Endereço</param>
        /// <param name="pCidade">Cidade</param>
        /// <param name="pUf">UF</param> 
        /// <param name="pCep">CEP</param> 
        public void IncluirFIDC(string pNome, string pCNPJ, string pBanco, string pAgencia, string pConta, string pEndereco, string pCidade, string pUf, string pCep)
        {
            // Inserts a fund. No code is passed in, so the data layer assigns it. The bank and
            // address fields are plain strings.
            DispatcherFIDC lDispatcherFIDC = new DispatcherFIDC();
            lDispatcherFIDC.IncluirFIDC(pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep);
        }


        /// <summary>
        /// Alterar FIDC
        /// </summary>
        /// <param name="pCodigo">Código do FIDC</param>
        /// <param name="pNome">Nome FIDC</param>
        /// <param name="pCNPJ">CNPJ</param>
        /// <param name="pBanco">Banco</param>
        /// <param name="pAgencia">Agencia</param>
        /// <param name="pConta">Conta</param>
        /// <param name="pEndereco">Endereço</param>
        /// <param name="pCidade">Cidade</param>
        /// <param name="pUf">UF</param> 
        /// <param name="pCep">CEP</param> 
        public void AlterarFIDC(int pCodigo, string pNome, string pCNPJ, string pBanco, string pAgencia, string pConta, string pEndereco, string pCidade, string pUf, string pCep)
        {
            // Updates the fund identified by pCodigo. All the other fields are sent again in full.
            DispatcherFIDC lDispatcherFIDC = new DispatcherFIDC();
            lDispatcherFIDC.AlterarFIDC(pCodigo, pNome, pCNPJ, pBanco, pAgencia, pConta, pEndereco, pCidade, pUf, pCep);
        }
    }
}
