/*
 * Keeps the restrictive list of CPF/CNPJ numbers, forwarding inserts, lookups, history and CSV
 * export to a new DispatcherListaRestritiva per call. ValidarCPFListaRestritiva is the one method
 * with logic of its own, and it is built on ConsultaCpfCnpj.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Back.BLL
{
    public class BoListaRestritiva : IExtrairDadosCSV
    {
        /// <summary>
        /// Returns false only when a record exists and its Situacao is Ativo; a missing record or
        /// any other situation returns true. For example, an entry set to a non-active situation
        /// lets the CPF pass.
        /// </summary>
        public bool ValidarCPFListaRestritiva(string pCPF)
        {
            ListaRestritiva lListaRestritiva = this.ConsultaCpfCnpj(pCPF);
            if (lListaRestritiva != null)
            {
                if (lListaRestritiva.Situacao == TipoSituacao.Ativo)
                    return false;
            }
            return true;
        }

        public void IncluirListaRestritiva(string pCpfCnpj, TipoSituacao pSituacao, string pTipoComando,
                                           string pLoginUsuario, string pMotivo)
        {
            DispatcherListaRestritiva lDispatcherListaRestritiva = new DispatcherListaRestritiva();
            lDispatcherListaRestritiva.IncluirListaRestritiva(pCpfCnpj, pSituacao, pTipoComando, pLoginUsuario, pMotivo);
        }

        public ListaRestritiva ConsultaCpfCnpj(string pCpfCnpj)
        {
            DispatcherListaRestritiva lDispatcherListaRestritiva = new DispatcherListaRestritiva();
            return lDispatcherListaRestritiva.ConsultaCpfCnpj(pCpfCnpj);
        }

        /// <summary>
        /// History returns a list, whereas ConsultaCpfCnpj returns one record, which can be null,
        /// as the check above handles.
        /// </summary>
        public List<ListaRestritiva> ConsultaHistoricoCpfCnpj(string pCpfCnpj)
        {
            DispatcherListaRestritiva lDispatcherListaRestritiva = new DispatcherListaRestritiva() ;
            return lDispatcherListaRestritiva.ConsultaHistoricoCpfCnpj(pCpfCnpj);
            
        }
        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            DispatcherListaRestritiva lDispatcherListaRestritiva = new DispatcherListaRestritiva();
            return lDispatcherListaRestritiva.GetDataSetToCSV(pLoginUsuario);
        }
    }
}
