using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using IXTEREN.Back.DML;
using System.Data.Common;
using IXTEREN.Dados;

namespace IXTEREN.Back.DAL
{
	/// <summary>
	/// Implementação das chamadas as store procedures do IXTEREN via Net
	/// </summary>
	internal class DispatcherConciliacao : DispatcherBaseJD
	{
        private const string PROC_EMPREGADOR_CAPTURAR_PAGAMENTOS = "JD_SP_EMPREGADOR_CAPTURAR_PAGAMENTOS_V31";
		private const string PROC_EMPREGADOR_CANCELAR_CAPTURA = "JD_SP_EMPREGADOR_CANCELAR_CAPTURA";
        private const string PROC_EMPREGADOR_RELATORIO_PAGAMENTOS = "JD_SP_EMPREGADOR_RELATORIO_PAGAMENTOS_V7";
		private const string PROC_PARCELAS_CONFIRMACAO_CONSULTAR = "JD_SP_PARCELAS_CONFIRMACAO_CONSULTAR";

		#region Métodos para chamar procedures do Cliente
		/// <summary>
		/// Captura um arquivo de pagamento do sistema IXTEREN
		/// </summary>
		/// <param name="pIdServico">Id do servico do qual foi gerado o arquivo a ser baixado</param>
		public void CapturarArquivoPagamento(int pIdServico)
		{
			Debug.WriteLine("Assinatura -> CapturarArquivoPagamento (int)");

			object[] parms = { pIdServico };
			// Any return value other than 1 is treated as success, including 0 and negatives. The
			// "retorno > 0" test adds nothing beyond "== 1".
			int retorno = AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_EMPREGADOR_CAPTURAR_PAGAMENTOS, ref parms);

			// A return of 1 means the file was already captured. Callers get a plain Exception and
			// must catch by message or by base type.
			if (retorno > 0 && retorno == 1)
				throw new Exception("Arquivo já baixado!");
		}

		/// <summary>
		/// Cancela a captura de um arquivo de pagamento
		/// </summary>
		/// <param name="pIdArquivo">Arquivo de retorno a ter sua captura cancelada</param>
		public void CancelarCapturaArquivo(int pIdArquivo)
		{
			Debug.WriteLine("Assinatura -> CancelarCapturaArquivo (int)");

			object[] parms = { pIdArquivo };
			AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_EMPREGADOR_CANCELAR_CAPTURA, ref parms);
		}

		/// <summary>
		/// Consulta o relatório de pagamento de um arquivo
		/// </summary>
		/// <param name="pIdArquivo">Arquivo do relatório</param>
		/// <returns>DataSet contendo a lista de códigos, nome do empregado e parcelas incluídas no cálculo de desconto</returns>
		public DataSet ConsultarRelatorioPagamento(int pIdArquivo)
		{
			Debug.WriteLine("Assinatura -> PROC_EMPREGADOR_RELATORIO_PAGAMENTOS (int)");

			object[] parms = { pIdArquivo };
			// The raw DataSet is handed back unmapped, so the column layout is whatever the
			// procedure returns.
			return AcessoTabelasIXTEREN.ObterRegistros(PROC_EMPREGADOR_RELATORIO_PAGAMENTOS, ref parms);
		}

        /// <summary>
        /// Consulta os detalhes de importação das parcelas no arquivo de retorno 
        /// </summary>
        /// <param name="pIdArquivo">IDArquivo a ser consultado</param>
        /// <returns>Lista das parcelas com informações da importação</returns>
        public ParcelasConfirmacao ConsultarDetalhesProcessamento(int pIdArquivo)
        {

            object[] parms = { pIdArquivo };
            DataSet dsRetorno = AcessoTabelasIXTEREN.ObterRegistros(PROC_PARCELAS_CONFIRMACAO_CONSULTAR, ref parms);

            ParcelasConfirmacao parcelaRetornoList = new ParcelasConfirmacao();

            if (dsRetorno != null && dsRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dsRetorno.Tables[0].Rows)
                {
                    parcelaRetornoList.Add(new ParcelaConfirmacao()
                    {
                        IDServico = Convert.ToInt32(dr["PCIDSERV"]),
                        IDArquivo = Convert.ToInt32(dr["PCIDARQ"]),
                        TipoMovimento = TiposBack.ConverterTipoMovimentoEmpregador(Convert.ToString(dr["PCTPMOV"])),
                        TipoSituacao = TiposBack.ConverterTipoSituacaoEmpregador(Convert.ToString(dr["PCTPSIT"])),
                        ValorConfirmado = Convert.ToDouble(dr["PCVLRCONF"])
                    });
                }
            }

            return parcelaRetornoList;
        }

		#endregion
	}

}
