/*
 * Stores and retrieves CrediLink lookup results by forwarding to a new DispatcherCrediLink per
 * call. IncluirConsultaCrediLink saves a raw XML payload under a user, method and key. The
 * Consulta* methods each return a typed result for one kind of key (CPF/CNPJ, phone, email,
 * vehicle), and pNrSeq is passed through unchanged.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using System;

namespace IXTEREN.Back.BLL
{
    public class BoCrediLink
    {
        /// <summary>
        /// The XML arrives as a string; nothing here parses or checks it before it goes to the
        /// dispatcher.
        /// </summary>
        public void IncluirConsultaCrediLink(string pUsuario, MetodosCrediLink pMetodo, string pChave, string pXML)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            lDispatcherCrediLink.IncluirConsultaCrediLink(pUsuario, pMetodo, pChave, pXML);
        }

        public CrediLinkCpfCnpj ConsultaCrediLinkCpfCnpj(string pCpfCnpj, int pNrSeq)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultaCrediLinkCpfCnpj(pCpfCnpj, pNrSeq);
        }

        public CrediLinkCompleto ConsultaCrediLinkCompleto(string pCpfCnpj, int pNrSeq)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultaCrediLinkCompleto(pCpfCnpj, pNrSeq);
        }

        /// <summary>
        /// The phone string goes through as given, with no formatting or area-code handling here.
        /// </summary>
        public CrediLinkTelefone ConsultaCrediLinkTelefone(string pTelefoneComDDD, int pNrSeq)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultaCrediLinkTelefone(pTelefoneComDDD, pNrSeq);
        }

        public CrediLinkEmail ConsultaCrediLinkEmail(string pEmail, int pNrSeq)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultaCrediLinkEmail(pEmail, pNrSeq);
        }

        public CrediLinkComercial ConsultaCrediLinkComercial(string pCpfCnpj, int pNrSeq)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultaCrediLinkComercial(pCpfCnpj, pNrSeq);
        }

        /// <summary>
        /// Unlike the other lookups, the vehicle query takes a MetodosCrediLink value that says
        /// which kind of key pChave holds.
        /// </summary>
        public CrediLinkVeiculos ConsultaCrediLinkVeiculos(MetodosCrediLink pTipoConsulta, string pChave, int pNrSeq)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultaCrediLinkVeiculos(pTipoConsulta, pChave, pNrSeq);
        }

        /// <summary>
        /// History lookup adds a date to the user, method and key used at insertion, and it returns
        /// the IConsultaExterna interface rather than a concrete result type.
        /// </summary>
        public IConsultaExterna ConsultarHistorico(string pUsuario,MetodosCrediLink pMetodo, string pChave, DateTime pData)
        {
            DispatcherCrediLink lDispatcherCrediLink = new DispatcherCrediLink();
            return lDispatcherCrediLink.ConsultarHistorico(pUsuario, pMetodo, pChave, pData);

        }

    }
}
