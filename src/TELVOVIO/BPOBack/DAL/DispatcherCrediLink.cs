/*
 * Stores raw CrediLink responses as XML text and reads them back as typed objects.
 * IncluirConsultaCrediLink saves a user, a method code, a key and the XML. Each ConsultaCrediLink
 * method calls the same lookup procedure with its own method code, the key and a sequence number,
 * then deserializes the CLXML column of the first row into its response type. ConsultarHistorico
 * uses a separate procedure, filtered by user, method, key and date, and picks the target type
 * from the method.
 */
using System;
using System.Data;
using IXTEREN.Util.Dados;
using TELVOVIO.BPOBack.DML;
using IXTEREN.Util.Tipos;
using IXTEREN.Util;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherCrediLink : DispatcherBaseJD
    {
        private const string PROC_CREDILINK_INCLUIR = "JD_SP_CREDILINK_INCLUIR";
        private const string PROC_CREDILINK_CONSULTA = "JD_SP_CREDILINK_CONSULTA";
        private const string PROC_CREDILINK_CONSULTA_HISTORICO = "JD_SP_CREDILINK_CONSULTA_HISTORICO";

        public void IncluirConsultaCrediLink(string pUsuario, TiposBack.MetodosCrediLink pMetodo, string pChave, string pXML)
        {
            // The XML is stored as given; the readers below deserialize it into the type that
            // matches the method code it was saved with.
            object[] parametros = new object[] { pUsuario, TiposBack.ConverterMetodosCrediLink(pMetodo), pChave, pXML };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CREDILINK_INCLUIR, ref parametros);
        }

        public CrediLinkCpfCnpj ConsultaCrediLinkCpfCnpj(string pCpfCnpj, int pNrSeq)
        {
            CrediLinkCpfCnpj ret = null;
            // The method code is fixed for each reader, so here the shared PROC_CREDILINK_CONSULTA
            // procedure is asked only for CpfCnpj records; the other readers differ only in this
            // code and in the target type.
            object[] parametros = new object[] { TiposBack.ConverterMetodosCrediLink(TiposBack.MetodosCrediLink.CpfCnpj), pCpfCnpj, pNrSeq };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA, ref parametros);

            // Null when no row comes back; otherwise only the first row is used, and its CLXML
            // text is handed to XmlUtil.Deserializar for the target type.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = XmlUtil.Deserializar<CrediLinkCpfCnpj>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }

            return ret;
        }

        public CrediLinkCompleto ConsultaCrediLinkCompleto(string pCpfCnpj, int pNrSeq)
        {
            CrediLinkCompleto ret = null;
            object[] parametros = new object[] { TiposBack.ConverterMetodosCrediLink(TiposBack.MetodosCrediLink.Completo), pCpfCnpj, pNrSeq };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = XmlUtil.Deserializar<CrediLinkCompleto>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }

            return ret;
        }

        public CrediLinkTelefone ConsultaCrediLinkTelefone(string pTelefoneComDDD, int pNrSeq)
        {
            CrediLinkTelefone ret = null;
            // The telephone key is passed as a single string with the area code included, in the
            // slot where the other readers pass a CPF/CNPJ or an e-mail.
            object[] parametros = new object[] { TiposBack.ConverterMetodosCrediLink(TiposBack.MetodosCrediLink.Telefone), pTelefoneComDDD, pNrSeq };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = XmlUtil.Deserializar<CrediLinkTelefone>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }

            return ret;
        }

        public CrediLinkEmail ConsultaCrediLinkEmail(string pEmail, int pNrSeq)
        {
            CrediLinkEmail ret = null;
            object[] parametros = new object[] { TiposBack.ConverterMetodosCrediLink(TiposBack.MetodosCrediLink.Email), pEmail, pNrSeq };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = XmlUtil.Deserializar<CrediLinkEmail>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }

            return ret;
        }

        public CrediLinkComercial ConsultaCrediLinkComercial(string pCpfCnpj, int pNrSeq)
        {
            CrediLinkComercial ret = null;
            object[] parametros = new object[] { TiposBack.ConverterMetodosCrediLink(TiposBack.MetodosCrediLink.Comercial), pCpfCnpj, pNrSeq };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                 ret = XmlUtil.Deserializar<CrediLinkComercial>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }

            return ret;
        }

        public CrediLinkVeiculos ConsultaCrediLinkVeiculos(TiposBack.MetodosCrediLink pTipoConsulta, string pChave, int pNrSeq)
        {
            CrediLinkVeiculos ret = null;
            // Unlike the other readers, this one takes the method code from the caller, so a
            // single reader serves every vehicle lookup kind.
            object[] parametros = new object[] { TiposBack.ConverterMetodosCrediLink(pTipoConsulta), pChave, pNrSeq };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA, ref parametros);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                ret = XmlUtil.Deserializar<CrediLinkVeiculos>(Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]));
            }

            return ret;
        }

        public IConsultaExterna ConsultarHistorico(string pUsuario, TiposBack.MetodosCrediLink pMetodo, string pChave, DateTime pData)
        {
            // Declared as the interface so that each branch below can return its own concrete
            // type; it stays null when no row matches or when pMetodo matches none of the listed
            // branches.
            IConsultaExterna ret = null;
            object[] parametros = new object[] { pUsuario, TiposBack.ConverterMetodosCrediLink(pMetodo), pChave, pData};

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CREDILINK_CONSULTA_HISTORICO, ref parametros);


            if (ds.Tables[0].Rows.Count > 0)
            {
                string xmlCrediLink = Convert.ToString(ds.Tables[0].Rows[0]["CLXML"]);

                // The method decides the type used for deserialization: for example,
                // MetodosCrediLink.Email yields a CrediLinkEmail, and all four vehicle methods
                // yield CrediLinkVeiculos. A new method value needs its own branch here, or the
                // call returns null even when a row exists.
                if (pMetodo == TiposBack.MetodosCrediLink.Completo)
                    ret = XmlUtil.Deserializar<CrediLinkCompleto>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.CpfCnpj)
                    ret = XmlUtil.Deserializar<CrediLinkCpfCnpj>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.Comercial)
                    ret = XmlUtil.Deserializar<CrediLinkComercial>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.Email)
                    ret = XmlUtil.Deserializar<CrediLinkEmail>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.Telefone)
                    ret = XmlUtil.Deserializar<CrediLinkTelefone>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.VeiculosPlaca)
                    ret = XmlUtil.Deserializar<CrediLinkVeiculos>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.VeiculosCPFCNPJ)
                    ret = XmlUtil.Deserializar<CrediLinkVeiculos>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.VeiculosChassi)
                    ret = XmlUtil.Deserializar<CrediLinkVeiculos>(xmlCrediLink);
                else if (pMetodo == TiposBack.MetodosCrediLink.VeiculosRenavam)
                    ret = XmlUtil.Deserializar<CrediLinkVeiculos>(xmlCrediLink);
            }

            return ret;
        }
    }
}
