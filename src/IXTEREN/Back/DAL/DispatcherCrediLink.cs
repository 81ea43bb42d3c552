/*
 * Stores and retrieves CrediLink query results, which are kept as XML text, through three
 * procedures. IncluirConsultaCrediLink writes one result with the user, method, key and XML. The
 * Consulta methods read a result by method, key and sequence number and deserialize the first
 * row's CLXML column into the type that matches the method. ConsultarHistorico reads through a
 * separate procedure by user, method, key and date, and picks the target type from the method at
 * run time. Every method converts the MetodosCrediLink value with ConverterMetodosCrediLink, so
 * writes and reads send the method in the same converted form.
 */
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Dados;
using IXTEREN.Util;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Holds no fields besides the procedure names, and every method makes a single round trip to
    /// AcessoTabelasIXTEREN.
    /// </summary>
    internal class DispatcherCrediLink : DispatcherBaseJD
    {
        private const string PROC_CREDILINK_INCLUIR = "JD_SP_CREDILINK_INCLUIR";
        private const string PROC_CREDILINK_CONSULTA = "JD_SP_CREDILINK_CONSULTA";
        private const string PROC_CREDILINK_CONSULTA_HISTORICO = "JD_SP_CREDILINK_CONSULTA_HISTORICO";

        public void IncluirConsultaCrediLink(string pUsuario, IXTEREN.Back.DML.TiposBack.MetodosCrediLink pMetodo, string pChave, string pXML)
        {
            // The XML is stored as given, with no check here; the reader methods later expect it
            // to deserialize into the type that matches pMetodo.
            Object[] values = { pUsuario, ConverterMetodosCrediLink(pMetodo), pChave, pXML };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CREDILINK_INCLUIR, ref values);
        }

        public IXTEREN.Back.DML.CrediLinkCpfCnpj ConsultaCrediLinkCpfCnpj(string pCpfCnpj, int pNrSeq)
        {

            // The method is fixed to CpfCnpj. Every Consulta method that uses
            // PROC_CREDILINK_CONSULTA shares this array order of method, key and sequence number.
            Object[] values = { ConverterMetodosCrediLink(MetodosCrediLink.CpfCnpj), pCpfCnpj, pNrSeq };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA, ref values);
            IXTEREN.Back.DML.CrediLinkCpfCnpj reg = null;

            // A null DataSet, no tables or no rows return null; otherwise only the first row's
            // CLXML is used. Convert.ToString turns a DBNull CLXML into an empty string before
            // deserialization.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkCpfCnpj>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }
            return reg;
        }

        public IXTEREN.Back.DML.CrediLinkCompleto ConsultaCrediLinkCompleto(string pCpfCnpj, int pNrSeq)
        {
            // Same lookup as the CpfCnpj variant, with the method fixed to Completo and the result
            // read as CrediLinkCompleto.
            Object[] values = { ConverterMetodosCrediLink(MetodosCrediLink.Completo), pCpfCnpj, pNrSeq };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA, ref values);
            IXTEREN.Back.DML.CrediLinkCompleto reg = null;

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkCompleto>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }
            return reg;
        }

        public IXTEREN.Back.DML.CrediLinkTelefone ConsultaCrediLinkTelefone(string pTelefoneComDDD, int pNrSeq)
        {
            // The key is a phone number with area code, sent in the position the other lookups use
            // for CPF/CNPJ.
            Object[] values = { ConverterMetodosCrediLink(MetodosCrediLink.Telefone), pTelefoneComDDD, pNrSeq };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA, ref values);
            IXTEREN.Back.DML.CrediLinkTelefone reg = null;

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkTelefone>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }
            return reg;
        }

        public IXTEREN.Back.DML.CrediLinkEmail ConsultaCrediLinkEmail(string pEmail, int pNrSeq)
        {
            // The e-mail lookup uses the same procedure and array layout and reads the result as
            // CrediLinkEmail.
            Object[] values = { ConverterMetodosCrediLink(MetodosCrediLink.Email), pEmail, pNrSeq };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA, ref values);
            IXTEREN.Back.DML.CrediLinkEmail reg = null;

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkEmail>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }
            return reg;
        }

        public IXTEREN.Back.DML.CrediLinkComercial ConsultaCrediLinkComercial(string pCpfCnpj, int pNrSeq)
        {
            // Takes the same CPF/CNPJ key as the CpfCnpj lookup and differs only in the method
            // code it sends and the type it deserializes.
            Object[] values = { ConverterMetodosCrediLink(MetodosCrediLink.Comercial), pCpfCnpj, pNrSeq };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA, ref values);
            IXTEREN.Back.DML.CrediLinkComercial reg = null;

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkComercial>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }
            return reg;
        }

        public IXTEREN.Back.DML.CrediLinkVeiculos ConsultaCrediLinkVeiculos(IXTEREN.Back.DML.TiposBack.MetodosCrediLink pTipoConsulta, string pChave, int pNrSeq)
        {
            // Unlike the other lookups, the method comes from the caller, because the four vehicle
            // methods (plate, CPF/CNPJ, chassis and Renavam) all deserialize into
            // CrediLinkVeiculos. Whatever method is passed, the XML is read as CrediLinkVeiculos.
            Object[] objValues = { ConverterMetodosCrediLink(pTipoConsulta), pChave, pNrSeq };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA, ref objValues);
            IXTEREN.Back.DML.CrediLinkVeiculos reg = null;

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkVeiculos>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }
            return reg;
        }

        public IXTEREN.Back.DML.IConsultaExterna ConsultarHistorico(string pUsuario, IXTEREN.Back.DML.TiposBack.MetodosCrediLink pMetodo, string pChave, DateTime pData)
        {
            // The history procedure takes user, method, key and date, which is a different layout
            // from the Consulta lookups.
            Object[] values = { pUsuario, ConverterMetodosCrediLink(pMetodo), pChave, pData };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CREDILINK_CONSULTA_HISTORICO, ref values);
            IXTEREN.Back.DML.IConsultaExterna reg = null;

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is read, and the target type is then chosen from pMetodo.
                string strXML = Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]);

                // Each branch deserializes into a type that must be assignable to
                // IConsultaExterna. The four vehicle methods share CrediLinkVeiculos, and a method
                // that matches no branch leaves reg null even when a row was found.
                if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.Completo)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkCompleto>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.CpfCnpj)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkCpfCnpj>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.Comercial)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkComercial>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.Email)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkEmail>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.Telefone)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkTelefone>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.VeiculosPlaca)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkVeiculos>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.VeiculosCPFCNPJ)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkVeiculos>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.VeiculosChassi)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkVeiculos>(strXML);
                }
                else if (pMetodo == IXTEREN.Back.DML.TiposBack.MetodosCrediLink.VeiculosRenavam)
                {
                    reg = XmlUtil.Deserializar<IXTEREN.Back.DML.CrediLinkVeiculos>(strXML);
                }
            }
            // Null covers both the no-row case and a method with no branch, so the two cannot be
            // told apart from the return value.
            return reg;
        }
    }
}
