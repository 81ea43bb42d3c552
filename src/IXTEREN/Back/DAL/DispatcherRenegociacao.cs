/*
 * Stores and reads renegotiation records through stored procedures behind AcessoTabelasIXTEREN.
 * Creating a record is a two-stage write. IncluirRenegociacao inserts the header with status
 * Criada and reads the new ID back from the value array. It then inserts one row per installment,
 * tied to that ID. Status changes and single lookups go by proposal key. The list query filters by
 * operation number, due-date range and status. ExisteRenegEmAberto only reports whether the CPF
 * query returned any row.
 */
using IXTEREN.Back.DML;
using IXTEREN.Util.DAL;
using System;
using System.Data;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherRenegociacao: DispatcherBaseJD
    {
        #region Declaracao

        private const string PROC_INCLUIR_RENEGOCIACAO = "IXTEREN_SP_RENEG_OPERACAO_INCLUIR_V2";
        private const string PROC_INCLUIR_RENEGOCIACAO_PARCELAS = "JD_SP_RENEG_PARCELAS_INCLUIR";
        private const string PROC_ALTERAR_STATUS_RENEGOCIACAO = "JD_SP_RENEG_OPERACAO_ALTERAR_STATUS_V2";
        private const string PROC_CONSULTAR_RENEGOCIACAO = "JD_SP_RENEG_CONSULTAR_V3";
        private const string PROC_CONSULTAR_RENEGOCIACAO_LISTA = "IXTEREN_SP_RENEG_CONSULTAR_LISTA_V3";
        private const string PROC_CONSULTAR_EMABERTO_CPF = "JD_SP_RENEG_CONSULTAR_EMABERTO_CPF";
        #endregion

        public DispatcherRenegociacao()
        {
        }

        /// <summary>
        /// Returns a new OperacaoRenegociacao in every case. When the first table is missing or
        /// empty, its properties keep their defaults, so "not found" cannot be detected with a null
        /// check. Only the first row is mapped, even if several come back.
        /// </summary>
        public OperacaoRenegociacao ConsultarRenegociacao(string pProposalKey)
        {
            object[] inputValues = { pProposalKey };
            var lOperacaoRenegociacao = new OperacaoRenegociacao();
            var ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAR_RENEGOCIACAO, ref inputValues);
            if(ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                var dr = ds.Tables[0].Rows[0];
                lOperacaoRenegociacao.ID = dr.FieldToInt("OGID");
                lOperacaoRenegociacao.NumeroProposta = dr.FieldToInt("OGNRPROP");
                lOperacaoRenegociacao.NumeroOperacao = dr.FieldToString("OGNROPER");
                lOperacaoRenegociacao.ProposalKey = dr.FieldToString("OGPROPOSALKEY");
                lOperacaoRenegociacao.DataReferencia = dr.FieldToDateTime("OGDTREF");
                lOperacaoRenegociacao.LinhaDigitavel = dr.FieldToString("OGLINHADIGITAVEL");
                lOperacaoRenegociacao.QRCodeURL = dr.FieldToString("OGQRCODEURL");
                lOperacaoRenegociacao.Status = TiposBack.ConverterStatusReneg(dr.FieldToInt("OGSTATUS"));
                lOperacaoRenegociacao.ValorRenegociacao = dr.FieldToDouble("OGVLRRENEG");
            }
            return lOperacaoRenegociacao;
        }

        public void AlterarStatusRenegociacao(string pProposalKey, DateTime pDataMov, TiposBack.StatusReneg pStatusReneg)
        {
            object[] inputValues = { pProposalKey, pDataMov, pStatusReneg };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ALTERAR_STATUS_RENEGOCIACAO, ref inputValues);
        }

        public void IncluirRenegociacao(string pNrOper, string pProposalKey, DateTime pDataRef, DateTime pDataVcto, string pLinhaDigitavel, string pQRCodeURL, double pVlrReneg, Parcelas pParcelas, int pNumeroProposta)
        {
            // The status is always sent as Criada, whatever the arguments. pNumeroProposta is the
            // ninth value, just before the trailing 0.
            object[] inputValues = { pNrOper, pProposalKey, pDataRef, pDataVcto, pLinhaDigitavel, pQRCodeURL, TiposBack.StatusReneg.Criada, pVlrReneg, pNumeroProposta, 0};
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_INCLUIR_RENEGOCIACAO, ref inputValues);

            // The generated ID is read from the last array element after the call, so that 0 must
            // stay last.
            System.Int32 lIdRenegociacao = System.Convert.ToInt32(inputValues[inputValues.Length-1]);

            // Installments are inserted only after the header, because each one needs
            // lIdRenegociacao. An empty pParcelas leaves a header with no installment rows. Each
            // row sends the ID, the operation number, the installment number and the movement
            // value.
            foreach(Parcela parc in pParcelas)
            {
                object[] valoresParcela = { lIdRenegociacao, pNrOper, parc.NumeroParcela, parc.ValorMovimento };
                AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_INCLUIR_RENEGOCIACAO_PARCELAS, ref valoresParcela);
            }
            
        }

        public DataSet ConsultarRenegociacaoLista(string pNumeroOperacao, DateTime pDtVctoIni, DateTime pDtVctoFim, TiposBack.StatusReneg pStatusReneg)
        {
            object[] inputValues = { pNumeroOperacao, pDtVctoIni, pDtVctoFim, pStatusReneg };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAR_RENEGOCIACAO_LISTA, ref inputValues);
        }

        public bool ExisteRenegEmAberto(string pCPF)
        {
            object[] inputValues = { pCPF };
            var lDataSet = AcessoTabelasIXTEREN.ObterRegistros(PROC_CONSULTAR_EMABERTO_CPF, ref inputValues); 
            // False when the DataSet is null, has no tables, or its first table has no rows. Any
            // row at all counts as an open renegotiation.
            return lDataSet != null && lDataSet.Tables.Count > 0 && lDataSet.Tables[0].Rows.Count > 0;
        }
    }
}
