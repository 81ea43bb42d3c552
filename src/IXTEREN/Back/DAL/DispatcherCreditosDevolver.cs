/*
 * Changes status on, inserts and lists credits to be returned, through three procedures that
 * receive positional object arrays by ref via AcessoTabelasIXTEREN. Status values are converted
 * with ToDefaultValue before they are sent, and the list query returns its DataSet unmapped.
 */
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Dados;
using IXTEREN.Util.Tipos;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Classe responsável por realizar os métodos relacionados à Créditos a Devolver, diretamente no BD, usando o AcessoTabelasIXTEREN.
    /// </summary>
    internal class DispatcherCreditosDevolver : DispatcherBaseJD
    {
        private const string PROC_ALTERAR_STATUS_CREDITOSDEVOLVER = "JD_SP_CREDITOSDEVOLVER_ALTERAR_STATUS";
        private const string PROC_CREDITOSDEVOLVER_INCLUIR = "JD_SP_CREDITOSDEVOLVER_INCLUIR";
        private const string PROC_CONSULTAR_CREDITOSDEVOLVER_LISTA = "JD_SP_CREDITOSDEVOLVER_CONSULTAR_LISTA_V3";

        public DispatcherCreditosDevolver()
        {
        }
        public void AlterarStatusCreditoDevolver(string pNrOper,
                                                int pNrParc,
                                                int pCntrl,
                                                DateTime pDataDevolucao,
                                                int pCodigoUsuario,
                                                StatusCreditosDevolver pStatus)
        {

            // The operation number, installment and control number come first, then the return
            // date, the user and the converted status; the procedure receives them only by this
            // order.
            object[] values = { pNrOper, pNrParc, pCntrl, pDataDevolucao,
                                pCodigoUsuario, pStatus.ToDefaultValue()
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ALTERAR_STATUS_CREDITOSDEVOLVER, ref values);
        }
        public void IncluirCreditoDevolver(string pNrOper, int pNrParc, double pValorMovimento, DateTime pDataMovimento,
                                            DateTime pDataDevolucao, StatusCreditosDevolver pStatus, string pObservacao, string pIdentificadorExterno,
                                            int pCodigoUsuario
            )
        {

            // Here the status is placed before the return date, the reverse of the parameter list,
            // so reordering the array to match the signature would swap what the procedure
            // receives in those two positions.
            object[] values = { pNrOper, pNrParc, pValorMovimento, pDataMovimento, pStatus.ToDefaultValue(),
                                pDataDevolucao, pObservacao, pIdentificadorExterno,  pCodigoUsuario
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_CREDITOSDEVOLVER_INCLUIR, ref values);
        }
        public DataSet ConsultarCreditosDevolverLista(string pNumeroOperacao, string pCPF, DateTime pDtMovIni, DateTime pDtMovFim, StatusCreditosDevolver pStatus)
        {

            // The filters go in the order number, CPF, movement date range and status, and the
            // caller gets the raw DataSet and must read its columns itself.
            object[] values = { pNumeroOperacao, pCPF, pDtMovIni, pDtMovFim, pStatus.ToDefaultValue()};

            
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAR_CREDITOSDEVOLVER_LISTA, ref values);
        }


    }
}
