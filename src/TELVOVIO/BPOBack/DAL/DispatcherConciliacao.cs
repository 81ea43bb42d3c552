/*
 * Starts and cancels the capture of a payment file, and reads back its payment report and
 * per-installment confirmation results. Only the capture step looks at the integer returned by
 * ExecutarRequisicao. The report is returned as a raw DataSet, while the confirmation details are
 * mapped into ParcelaConfirmacao objects.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherConciliacao : DispatcherBaseJD
    {
        private const string PROC_EMPREGADOR_CAPTURAR_PAGAMENTOS = "JD_SP_EMPREGADOR_CAPTURAR_PAGAMENTOS_V18";
        private const string PROC_EMPREGADOR_CANCELAR_CAPTURA = "JD_SP_EMPREGADOR_CANCELAR_CAPTURA";
        private const string PROC_EMPREGADOR_RELATORIO_PAGAMENTOS = "JD_SP_EMPREGADOR_RELATORIO_PAGAMENTOS_V2";
        private const string PROC_PARCELAS_CONFIRMACAO_CONSULTAR = "JD_SP_PARCELAS_CONFIRMACAO_CONSULTAR";

        public void CapturarArquivoPagamento(int pIdServico)
        {
            object[] parm = { pIdServico };
            int idRetorno = AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_CAPTURAR_PAGAMENTOS, ref parm);
            // Only a return of 1 raises an error. Zero, negatives and any other positive value let
            // the method return silently, so a return of 2 does not throw.
            if (idRetorno > 0)
            {
                if (idRetorno == 1)
                {
                    // This is a plain System.Exception with a fixed message, so callers can only
                    // catch it by that general type.
                    throw new Exception("Arquivo já baixado!");
                }
            }
        }

        public void CancelarCapturaArquivo(int pIdArquivo)
        {
            object[] parm = { pIdArquivo };
            // Cancels by file id. The procedure's return value is ignored.
            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_CANCELAR_CAPTURA, ref parm);
        }

        public DataSet ConsultarRelatorioPagamento(int pIdArquivo)
        {
            object[] parm = { pIdArquivo };
            return AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_RELATORIO_PAGAMENTOS, ref parm);
        }

        public ParcelasConfirmacao ConsultarDetalhesProcessamento(int pIdArquivo)
        {
            object[] parm = { pIdArquivo };
            DataSet dsConsultaDetalhes = AcessoTabelasJD.ObterRegistros(PROC_PARCELAS_CONFIRMACAO_CONSULTAR, ref parm);
            // The collection is created before the check, so the method returns an empty
            // ParcelasConfirmacao, never null, when the DataSet is null or its first table has no
            // rows.
            ParcelasConfirmacao mObjParcelasConfirmacao = new ParcelasConfirmacao();

            if (dsConsultaDetalhes != null && dsConsultaDetalhes.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row1 in dsConsultaDetalhes.Tables[0].Rows)
                {
                    // Each row becomes one ParcelaConfirmacao, with the movement and situation
                    // codes converted by TiposBack. A DBNull in PCIDSERV, PCIDARQ or PCVLRCONF
                    // makes Convert throw, which aborts the whole mapping.
                    mObjParcelasConfirmacao.Add(new ParcelaConfirmacao()
                    {
                        IDServico = Convert.ToInt32(row1["PCIDSERV"]),
                        IDArquivo = Convert.ToInt32(row1["PCIDARQ"]),
                        TipoMovimento = TiposBack.ConverterTipoMovimentoEmpregador(Convert.ToString(row1["PCTPMOV"])),
                        TipoSituacao = TiposBack.ConverterTipoSituacaoEmpregador(Convert.ToString(row1["PCTPSIT"])),
                        ValorConfirmado = Convert.ToDouble(row1["PCVLRCONF"])
                    });
                }
            }

            return mObjParcelasConfirmacao;
        }
    }
}
