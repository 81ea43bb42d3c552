/*
 * Maintains a do-not-disturb phone list, each operation going through a new DispatcherNaoPerturbe.
 * It imports a file by name, extracts one to a directory, and looks up, adds and removes single
 * numbers.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using System;
using System.Collections.Generic;


namespace IXTEREN.Back.BLL
{
    public class BoNaoPerturbe
    {
        public void CapturarArquivoNaoPerturbe(string pNomeArquivo)
        {
            DispatcherNaoPerturbe lDspNaoPerturbe = new DispatcherNaoPerturbe();
            lDspNaoPerturbe.CapturarArquivoNaoPerturbe(pNomeArquivo);
        }

        /// <summary>
        /// Extraction takes a BCP directory, an output directory, the user's login, and origin and
        /// area-code filters, and it returns the dispatcher's string result unchanged.
        /// </summary>
        public String ExtrairArquivoNaoPerturbe(string pDiretorioBCP, string pDiretorioExtracao, string pLoginUsuario, string pOrigem, string pDDD)
        {
            DispatcherNaoPerturbe lDspNaoPerturbe = new DispatcherNaoPerturbe();
            return lDspNaoPerturbe.ExtrairArquivoNaoPerturbe(pDiretorioBCP, pDiretorioExtracao, pLoginUsuario, pOrigem, pDDD);
            
        }

        /// <summary>
        /// Lookup takes the phone and a CPF, while exclusion below takes only the phone and the
        /// acting user's code.
        /// </summary>
        public NaoPerturbe ConsultarTelefoneNaoPerturbe(string pNumeroTelefone, string pCPF)
        {
            DispatcherNaoPerturbe lDspNaoPerturbe = new DispatcherNaoPerturbe();
            return lDspNaoPerturbe.ConsultarTelefoneNaoPerturbe(pNumeroTelefone, pCPF);
        }

        /// <summary>
        /// Insertion records origin, company and the acting user's code alongside the phone and
        /// CPF.
        /// </summary>
        public void IncluirTelefoneNaoPerturbe(string pNumeroTelefone, string pCPF, string pOrigem, string pEmpresa, int pCodigoUsuario)
        {
            DispatcherNaoPerturbe lDspNaoPerturbe = new DispatcherNaoPerturbe();
            lDspNaoPerturbe.IncluirTelefoneNaoPerturbe(pNumeroTelefone, pCPF, pOrigem, pEmpresa, pCodigoUsuario);
        }

        public void ExcluirTelefoneNaoPerturbe(string pNumeroTelefone, int pCodigoUsuario)
        {
            DispatcherNaoPerturbe lDspNaoPerturbe = new DispatcherNaoPerturbe();
            lDspNaoPerturbe.ExcluirTelefoneNaoPerturbe(pNumeroTelefone, pCodigoUsuario);
        }

        /// <summary>
        /// Returns the filter entries for the given filter type as a list.
        /// </summary>
        public List<FiltrosNaoPerturbe> ConsultarFiltrosNaoPerturbe(string pTipoFiltro)
        {
            DispatcherNaoPerturbe lDspNaoPerturbe = new DispatcherNaoPerturbe();
            return lDspNaoPerturbe.ConsultarFiltrosNaoPerturbe(pTipoFiltro);
        }
    }
}
