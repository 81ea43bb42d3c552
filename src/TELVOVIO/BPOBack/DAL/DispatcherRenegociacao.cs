/*
 * Reads and writes renegotiation records through stored procedures. A renegotiation is created as
 * a header row whose generated key is read back from the parameter array, then one call per
 * installment links each installment to that key. Lookups either map the first returned row into
 * an OperacaoRenegociacao or hand back the raw DataSet, and the status change and
 * open-renegotiation check each run a single procedure keyed by proposal or CPF.
 */
using IXTEREN.Dados;
using TELVOVIO.BPOBack.DML;
using System;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherRenegociacao : DispatcherBaseJD
    {
        #region Constantes/Campos

        private const string PROC_INCLUIR_RENEGOCIACAO = "JD_SP_RENEG_OPERACAO_INCLUIR";
        private const string PROC_INCLUIR_RENEGOCIACAO_PARCELAS = "JD_SP_RENEG_PARCELAS_INCLUIR";
        private const string PROC_ALTERAR_STATUS_RENEGOCIACAO = "JD_SP_RENEG_OPERACAO_ALTERAR_STATUS_V2";
        private const string PROC_CONSULTAR_RENEGOCIACAO = "JD_SP_RENEG_CONSULTAR_V2";
        private const string PROC_CONSULTAR_RENEGOCIACAO_LISTA = "JD_SP_RENEG_CONSULTAR_LISTA_V2";
        private const string PROC_CONSULTAR_EMABERTO_CPF = "JD_SP_RENEG_CONSULTAR_EMABERTO_CPF";

        #endregion Constantes/Campos

        #region Construtores

        public DispatcherRenegociacao() { }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Maps only the first row of the first table. Extra rows are ignored.
        /// </summary>
        public OperacaoRenegociacao ConsultarRenegociacao(string pProposalKey)
        {
            object[] lParametros = new object[] { pProposalKey };
            DataSet lDataSetRetorno = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_RENEGOCIACAO, ref lParametros);
            OperacaoRenegociacao lOR = new OperacaoRenegociacao();

            // When nothing is found, the method returns a default-constructed OperacaoRenegociacao
            // rather than null, so callers must check its fields, not the reference.
            if (lDataSetRetorno.Tables.Count > 0 &&
                lDataSetRetorno.Tables[0].Rows.Count > 0)
            {
                DataRow lDR = lDataSetRetorno.Tables[0].Rows[0];
                lOR.ID = Convert.ToInt32(lDR["OGID"]);
                lOR.NumeroOperacao = Convert.ToString(lDR["OGNROPER"]);
                lOR.ProposalKey = Convert.ToString(lDR["OGPROPOSALKEY"]);
                lOR.DataReferencia = Convert.ToDateTime(lDR["OGDTREF"]);
                lOR.LinhaDigitavel = Convert.ToString(lDR["OGLINHADIGITAVEL"]);
                lOR.QRCodeURL = Convert.ToString(lDR["OGQRCODEURL"]);
                lOR.Status = TiposBack.ConverterStatusReneg(Convert.ToInt32(lDR["OGSTATUS"])); 
                lOR.ValorRenegociacao = Convert.ToDouble(lDR["OGVLRRENEG"]);
            }

            return lOR;
        }

        public void AlterarStatusRenegociacao(string pProposalKey, DateTime pDataMov, TiposBack.StatusReneg pStatusReneg)
        {
            // The status enum value is placed in the array directly, without converting it to an
            // int.
            object[] lParametros = new object[] { pProposalKey, pDataMov, pStatusReneg };
            AcessoTabelasJD.ExecutarRequisicao(PROC_ALTERAR_STATUS_RENEGOCIACAO, ref lParametros);
        }

        public void IncluirRenegociacao(string pNrOper, string pProposalKey, DateTime pDataRef, DateTime pDataVcto, string pLinhaDigitavel, string pQRCodeURL, double pVlrReneg, Parcelas pParcelas)
        {
            //Inclui cabeçalho de renegociação
            object[] lParametros = new object[] { pNrOper, pProposalKey, pDataRef, pDataVcto, pLinhaDigitavel, pQRCodeURL, TiposBack.StatusReneg.Criada, pVlrReneg, 0 };
            // New headers always start with status Criada. The trailing 0 fills the final slot,
            // which the call writes back into the array.
            AcessoTabelasJD.ExecutarRequisicao(PROC_INCLUIR_RENEGOCIACAO, ref lParametros);
            // Reads the header's key from the last array slot after execution. It must happen
            // before the array variable is reassigned in the loop below.
            int lChave = Convert.ToInt32(lParametros[lParametros.Length - 1]);

            //Inclui parcelas na renegociação
            foreach (Parcela lP in pParcelas)
            {
                // Each installment gets a fresh array holding the header key, the operation
                // number, the installment number and the movement value. An empty Parcelas
                // collection leaves a header with no installments.
                lParametros = new object[] { lChave, pNrOper, lP.NumeroParcela, lP.ValorMovimento };
                AcessoTabelasJD.ExecutarRequisicao(PROC_INCLUIR_RENEGOCIACAO_PARCELAS, ref lParametros);
            }
        }

        /// <summary>
        /// Lists renegotiations for an operation, filtered by a due-date range and a status, and
        /// returns the raw DataSet.
        /// </summary>
        public DataSet ConsultarRenegociacaoLista(string pNumeroOperacao, DateTime pDtVctoIni, DateTime pDtVctoFim, TiposBack.StatusReneg pStatusReneg)
        {
            object[] lParametros = new object[] { pNumeroOperacao, pDtVctoIni, pDtVctoFim, pStatusReneg };
            return AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_RENEGOCIACAO_LISTA, ref lParametros);
        }

        public bool ExisteRenegEmAberto(string pCPF)
        {
            object[] lParametros = new object[] { pCPF };
            DataSet lDsRetorno = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_EMABERTO_CPF, ref lParametros);
            // True when the first table has at least one row. Unlike the other lookups here, this
            // one also treats a null DataSet as "none open".
            return lDsRetorno != null && lDsRetorno.Tables.Count > 0 && lDsRetorno.Tables[0].Rows.Count > 0;
        }

        #endregion Métodos
    }
}
