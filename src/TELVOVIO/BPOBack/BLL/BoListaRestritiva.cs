/*
 * Keeps a restrictive list of CPF/CNPJ entries, with lookup, history, insert, CSV export and a
 * yes/no check built on the lookup. ValidarCPFListaRestritiva is the only method with logic of its
 * own. The rest forward to a new DispatcherListaRestritiva.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using IXTEREN.Padrao.Interfaces;
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class BoListaRestritiva : IExtrairDadosCSV
    {
        /// <summary>
        /// Returns false only when an entry exists and its Situacao is Inativo. A null lookup
        /// result, or any other situation, yields true. For example, a CPF never listed returns
        /// true, and one listed as Inativo returns false.
        /// </summary>
        public Boolean ValidarCPFListaRestritiva(string pCPF)
        {
            ListaRestritiva listaRestritiva = ConsultaCpfCnpj(pCPF);

            if (listaRestritiva != null)
            {
                if (listaRestritiva.Situacao == TiposBack.TipoSituacao.Inativo)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Every call passes the situation, command type, login and reason along with the number.
        /// </summary>
        public void IncluirListaRestritiva(string pCpfCnpj, TiposBack.TipoSituacao pSituacao, string pTipoComando, string pLoginUsuario, string pMotivo)
        {
            DispatcherListaRestritiva dispatcher = new DispatcherListaRestritiva();
            dispatcher.IncluirListaRestritiva(pCpfCnpj, pSituacao, pTipoComando, pLoginUsuario, pMotivo);
        }

        public ListaRestritiva ConsultaCpfCnpj(string pCpfCnpj)
        {
            DispatcherListaRestritiva dispatcher = new DispatcherListaRestritiva();

            return dispatcher.ConsultaCpfCnpj(pCpfCnpj);
        }

        /// <summary>
        /// Unlike ConsultaCpfCnpj, which returns a single entry, this returns every stored entry
        /// for the number as a list.
        /// </summary>
        public List<ListaRestritiva> ConsultaHistoricoCpfCnpj(string pCpfCnpj)
        {
            DispatcherListaRestritiva dispatcher = new DispatcherListaRestritiva();

            return dispatcher.ConsultaHistoricoCpfCnpj(pCpfCnpj);
        }

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherListaRestritiva dispatcherListaRestritiva = new DispatcherListaRestritiva();
            return dispatcherListaRestritiva.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
