/*
 * Loads parsed Dock file lines into storage, one call per line, by handing every field to a new
 * DispatcherDock. IncluirLinhaDockMonetario carries the financial terms of a contract line.
 * IncluirLinhaDockPortador carries the cardholder's personal, contact, document and address data.
 * Both tie the line to its source with pIDArquivo, pNRLinha and pDataArquivo.
 */
using System;
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoDock
    {
        /// <summary>
        /// Most dates and counts here (origination, installment dates, number of installments,
        /// issue and due dates, assignment value) are strings, while amounts and rates are doubles;
        /// only pDataArquivo is a DateTime.
        /// </summary>
        public void IncluirLinhaDockMonetario(Int32 pIDArquivo, Int32 pNRLinha, DateTime pDataArquivo, String pCpf,
           String pTipo_documento, String pNumero_controle, Double pValor, Double pValor_futuro, String pValor_cessao,
           String pData_originacao, String pData_primeiraparcela, String pData_ultimaparcela, String pNumero_parcelas,
           Double pValor_parcelas, String pData_emissao, String pVencimento, Double pValor_iof, Double pTaxajuros_remuneratorios,
           Double pTaxajuros_mora, Double pMulta, Double pTaxajuros_mensal, Double pTaxajuros_anual, Double pCet_mensal,
           Double pCet_anual, Double pCarencia_dias, String pNome_estabelecimento)
        {
            DispatcherDock lDispatcherDock = new DispatcherDock();
            // Arguments go through purely by position, and many neighbours share a type, so
            // reordering one here or in the dispatcher shifts values into the wrong parameters
            // without a compile error.
            lDispatcherDock.IncluirLinhaDockMonetario(pIDArquivo, pNRLinha, pDataArquivo, pCpf, pTipo_documento, pNumero_controle,
                pValor, pValor_futuro, pValor_cessao, pData_originacao, pData_primeiraparcela, pData_ultimaparcela, pNumero_parcelas,
                pValor_parcelas, pData_emissao, pVencimento, pValor_iof, pTaxajuros_remuneratorios, pTaxajuros_mora, pMulta,
                pTaxajuros_mensal, pTaxajuros_anual, pCet_mensal, pCet_anual, pCarencia_dias, pNome_estabelecimento);
        }

        /// <summary>
        /// Here the birth date and document issue date are DateTime, while the card expiry date
        /// stays a string; income and global limit are doubles.
        /// </summary>
        public void IncluirLinhaDockPortador(Int32 pIDArquivo, Int32 pNRLinha, DateTime pDataArquivo, String pCpf,
            String pUf, String pNome, String pEstado_civil, String pSexo, String pNacionalidade, String pNome_mae, String pNome_pai,
            DateTime pData_nascimento, String pNaturalidade, String pUf_naturalidade, String pProfissao, Double pRenda,
            String pNome_empresa, String pDDD_residencial, String pTelefone_residencial, String pDDD_celular, String pTelefone_celular,
            String pEmail, String pTipo_documento, String pNumero_documento, String pOrgao_emissor, DateTime pData_emissao, String pUf_emissao,
            String pLogradouro, String pNumero, String pComplemento, String pBairro, String pCidade, String pData_vencimento_cartao, String pNumero_cartao,
            Double pLimite_global)
        {
            DispatcherDock lDispatcherDock = new DispatcherDock();
            lDispatcherDock.IncluirLinhaDockPortador(pIDArquivo, pNRLinha, pDataArquivo, pCpf, pUf, pNome, pEstado_civil, pSexo, pNacionalidade,
                pNome_mae, pNome_pai, pData_nascimento, pNaturalidade, pUf_naturalidade, pProfissao, pRenda, pNome_empresa, pDDD_residencial, pTelefone_residencial,
                pDDD_celular, pTelefone_celular, pEmail, pTipo_documento, pNumero_documento, pOrgao_emissor, pData_emissao, pUf_emissao, pLogradouro, pNumero,
                pComplemento, pBairro, pCidade, pData_vencimento_cartao, pNumero_cartao, pLimite_global);
        }

    }
}
