/*
 * Stores and reads back CrediLink lookup results through DispatcherCrediLink, building a new
 * dispatcher on each call. IncluirConsultaCrediLink saves the raw XML of a lookup together with
 * the user, method and key. The Consulta methods load typed results by key and a sequence number,
 * and ConsultarHistorico returns a lookup matched by user, method, key and date as an
 * IConsultaExterna.
 */
using System;
using TELVOVIO.BPOBack;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DAL;
using TELVOVIO.BPOBack.DML.TiposBack;
using TELVOVIO.BPOBack.DML.Exceptions;
using Newtonsoft.Json;

namespace TELVOVIO.BPOBack.BLL
{
    /// <summary>
    /// Contém a regra de negócio para CrediLink.
    /// </summary>
    public class BoCrediLink
    {

        /// <summary>
        /// Efetua a inclusão do XML obtido de uma consulta
        /// </summary>
        /// <param name="pUsuario">Usuário que realizou a consulta</param>
        /// <param name="pMetodo">Método de consulta</param>
        /// <param name="pChave">Chave da consulta</param>
        /// <param name="pXML">XML obtido da consulta</param>
        public void IncluirConsultaCrediLink(string pUsuario, MetodosCrediLink pMetodo, string pChave, string pXML)
        {
            // No parsing or validation of pXML happens here; the string is handed to the
            // dispatcher as received.
            DispatcherCrediLink Dispatcher = new DispatcherCrediLink();
            Dispatcher.IncluirConsultaCrediLink(pUsuario, pMetodo, pChave, pXML);
        }

        public CrediLinkCpfCnpj ConsultaCrediLinkCpfCnpj(string pCpfCnpj, int pNrSeq)
        {
            DispatcherCrediLink DispatcherCL = new DispatcherCrediLink();
            return DispatcherCL.ConsultaCrediLinkCpfCnpj(pCpfCnpj, pNrSeq);
        }

        public CrediLinkCompleto ConsultaCrediLinkCompleto(string pCpfCnpj, int pNrSeq)
        {
            DispatcherCrediLink DispatcherCL = new DispatcherCrediLink();
            return DispatcherCL.ConsultaCrediLinkCompleto(pCpfCnpj, pNrSeq);
        }

        public CrediLinkTelefone ConsultaCrediLinkTelefone(string pTelefoneComDDD, int pNrSeq)
        {
            DispatcherCrediLink DispatcherCL = new DispatcherCrediLink();
            return DispatcherCL.ConsultaCrediLinkTelefone(pTelefoneComDDD, pNrSeq);
        }

        public CrediLinkEmail ConsultaCrediLinkEmail(string pEmail, int pNrSeq)
        {
            DispatcherCrediLink DispatcherCL = new DispatcherCrediLink();
            return DispatcherCL.ConsultaCrediLinkEmail(pEmail, pNrSeq);
        }

        public CrediLinkComercial ConsultaCrediLinkComercial(string pCpfCnpj, int pNrSeq)
        {
            DispatcherCrediLink DispatcherCL = new DispatcherCrediLink();
            return DispatcherCL.ConsultaCrediLinkComercial(pCpfCnpj, pNrSeq);
        }

        /// <summary>
        /// Unlike the other typed lookups, the vehicle lookup takes the method as a parameter, so
        /// one entry point serves whichever MetodosCrediLink value the caller pairs with pChave.
        /// </summary>
        public CrediLinkVeiculos ConsultaCrediLinkVeiculos(MetodosCrediLink pTipoConsulta, string pChave, int pNrSeq)
        {
            DispatcherCrediLink DispatcherCL = new DispatcherCrediLink();
            return DispatcherCL.ConsultaCrediLinkVeiculos(pTipoConsulta, pChave, pNrSeq);
        }

        /// <summary>
        /// Returns the interface type rather than a concrete result class; the concrete type behind
        /// IConsultaExterna is decided by the dispatcher.
        /// </summary>
        public IConsultaExterna ConsultarHistorico(string pUsuario, MetodosCrediLink pMetodo, string pChave, DateTime pData)
        {
            DispatcherCrediLink Dispatcher = new DispatcherCrediLink();
            return Dispatcher.ConsultarHistorico(pUsuario, pMetodo, pChave, pData);
        }
    }
}
