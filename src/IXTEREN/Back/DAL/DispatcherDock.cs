/*
 * Inserts lines of Dock cardholder and monetary files, one call per line, each through its own
 * procedure. Both methods copy every argument into a positional object array in signature order
 * and pass it by ref to AcessoTabelasIXTEREN. Nothing is read back, converted or checked here.
 */
using System;
using IXTEREN.Back.DML;
using IXTEREN.Dados;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Classe responsável por realizar os métodos relacionados à Dock diretamente no BD usando o AcessoTabelasIXTEREN. 
    /// </summary>
    internal class DispatcherDock : DispatcherBaseJD
    {
        /// <summary>
        /// Each constant serves one method: MONETARIO is used by IncluirLinhaDockMonetario and
        /// PORTADOR by IncluirLinhaDockPortador.
        /// </summary>
        private const string PROC_DOCK_MONETARIO_INCLUIR = "JD_SP_DOCK_MONETARIO_INCLUIR";
        private const string PROC_DOCK_PORTADOR_INCLUIR = "JD_SP_DOCK_PORTADOR_INCLUIR";


        /// <summary>
        /// Sends 35 values: the file id, line number and file date, then the holder's personal,
        /// contact, document, address and card fields. The card due date and card number stay
        /// strings, while the birth and issue dates are DateTime and the income and global limit
        /// are double.
        /// </summary>
        public void IncluirLinhaDockPortador(int pIDArquivo, int pNRLinha, DateTime pDataArquivo, string pCpf, string pUf, string pNome, string pEstado_civil, string pSexo, string pNacionalidade,
                                                    string pNome_mae, string pNome_pai, DateTime pData_nascimento, string pNaturalidade, string pUf_naturalidade, string pProfissao, double pRenda,
                                                    string pNome_empresa, string pDDD_residencial, string pTelefone_residencial, string pDDD_celular, string pTelefone_celular,
                                                    string pEmail, string pTipo_documento, string pNumero_documento, string pOrgao_emissor, DateTime pData_emissao, string pUf_emissao, string pLogradouro, string pNumero,
                                                    string pComplemento, string pBairro, string pCidade, string pData_vencimento_cartao,
                                                    string pNumero_cartao, double pLimite_global)
        {
            // The order must stay exactly as the signature lists it, because position is all that
            // ties a value to a procedure parameter; the inline markers only group the lines.
            Object[] valores = { pIDArquivo, pNRLinha, pDataArquivo, pCpf, pUf,                                     // 1
                    pNome, pEstado_civil, pSexo, pNacionalidade, pNome_mae, pNome_pai, pData_nascimento, pNaturalidade, pUf_naturalidade, pProfissao, pRenda,
                    pNome_empresa, pDDD_residencial, pTelefone_residencial, pDDD_celular, pTelefone_celular,   // 2
                    pEmail, pTipo_documento, pNumero_documento, pOrgao_emissor, pData_emissao, pUf_emissao, pLogradouro, pNumero,
                    pComplemento, pBairro, pCidade, pData_vencimento_cartao, 
                    pNumero_cartao, pLimite_global
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_DOCK_PORTADOR_INCLUIR, ref valores);
        }
        /// <summary>
        /// Sends 26 values in signature order. Several dates, the installment count, the cession
        /// value and the due date arrive as strings and are passed on unparsed, whereas the
        /// amounts, rates, CET and grace days are doubles.
        /// </summary>
        public void IncluirLinhaDockMonetario(int pIDArquivo, int pNRLinha, DateTime pDataArquivo, string pCpf, string pTipo_documento, string pNumero_controle,
                                                    double pValor, double pValor_futuro, string pValor_cessao, string pData_originacao, string pData_primeiraparcela,
                                                    string pData_ultimaparcela, string pNumero_parcelas, double pValor_parcelas, string pData_emissao, string pVencimento,
                                                    double pValor_iof, double pTaxajuros_remuneratorios, double pTaxajuros_mora, double pMulta, double pTaxajuros_mensal,
                                                    double pTaxajuros_anual, double pCet_mensal, double pCet_anual, double pCarencia_dias, string pNome_estabelecimento)
        {
            // Array entries map one-to-one to the parameters, so adding a field means changing the
            // signature, this array and the procedure together.
            Object[] valores = { pIDArquivo, pNRLinha, pDataArquivo, pCpf,  pTipo_documento, pNumero_controle,   // 1
                    pValor, pValor_futuro, pValor_cessao, pData_originacao, pData_primeiraparcela,                                   // 2
                    pData_ultimaparcela, pNumero_parcelas, pValor_parcelas, pData_emissao, pVencimento,                              // 3
                    pValor_iof, pTaxajuros_remuneratorios, pTaxajuros_mora, pMulta, pTaxajuros_mensal,               // 4
                    pTaxajuros_anual, pCet_mensal, pCet_anual, pCarencia_dias, pNome_estabelecimento                 // 5
            };

            // Returns nothing; the call may replace the ref array, but the array is not read
            // afterwards.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_DOCK_MONETARIO_INCLUIR, ref valores);
        }



    }
}
