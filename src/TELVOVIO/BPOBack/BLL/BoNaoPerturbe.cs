/*
 * Business-layer facade for a do-not-disturb phone list. It handles importing a file, extracting
 * one, lookup by phone and CPF, insert, delete and reading filter options. Each method builds its
 * own DispatcherNaoPerturbe and forwards its arguments, and nothing is kept between calls.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;
    using System;
    using System.Collections.Generic;

    public class BoNaoPerturbe
    {
        /// <summary>
        /// Only the file name is passed on; nothing is returned to the caller.
        /// </summary>
        public void CapturarArquivoNaoPerturbe(string pNomeArquivo)
        {
            DispatcherNaoPerturbe dispatcherTelefone = new DispatcherNaoPerturbe();
            dispatcherTelefone.CapturarArquivoNaoPerturbe(pNomeArquivo);
        }

        /// <summary>
        /// Passes both directories, the user login, an origin and a DDD to the dispatcher, and
        /// returns its string result unchanged.
        /// </summary>
        public string ExtrairArquivoNaoPerturbe(string pDiretorioBCP, string pDiretorioExtracao, string pLoginUsuario, string pOrigem, string pDDD)
        {
            DispatcherNaoPerturbe dispatcherTelefone = new DispatcherNaoPerturbe();
            return dispatcherTelefone.ExtrairArquivoNaoPerturbe(pDiretorioBCP, pDiretorioExtracao, pLoginUsuario, pOrigem, pDDD);
        }

        /// <summary>
        /// Lookup needs both the phone number and the CPF, while ExcluirTelefoneNaoPerturbe
        /// identifies the entry by phone number alone.
        /// </summary>
        public NaoPerturbe ConsultarTelefoneNaoPerturbe(string pNumeroTelefone, string pCPF)
        {
            DispatcherNaoPerturbe dispatcherTelefone = new DispatcherNaoPerturbe();

            return dispatcherTelefone.ConsultarTelefoneNaoPerturbe(pNumeroTelefone, pCPF);
        }

        /// <summary>
        /// Records origin, company and the user code alongside the phone number and CPF.
        /// </summary>
        public void IncluirTelefoneNaoPerturbe(string pNumeroTelefone, string pCPF, string pOrigem, string pEmpresa, int pCodigoUsuario)
        {
            DispatcherNaoPerturbe dispatcherTelefone = new DispatcherNaoPerturbe();
            dispatcherTelefone.IncluirTelefoneNaoPerturbe(pNumeroTelefone, pCPF, pOrigem, pEmpresa, pCodigoUsuario);
        }

        /// <summary>
        /// Takes no CPF, so the number alone selects what is removed, and the user code goes along
        /// with it.
        /// </summary>
        public void ExcluirTelefoneNaoPerturbe(String pNumeroTelefone, int pCodigoUsuario)
        {
            DispatcherNaoPerturbe dispatcherTelefone = new DispatcherNaoPerturbe();
            dispatcherTelefone.ExcluirTelefoneNaoPerturbe(pNumeroTelefone, pCodigoUsuario);
        }

        public List<FiltrosNaoPerturbe> ConsultarFiltrosNaoPerturbe(string pTipoFiltro)
        {
            DispatcherNaoPerturbe dispatcherTelefone = new DispatcherNaoPerturbe();
            return dispatcherTelefone.ConsultarFiltrosNaoPerturbe(pTipoFiltro);
        }
    }
}
