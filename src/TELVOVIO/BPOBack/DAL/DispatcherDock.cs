/*
 * Writes Dock lines to the database with one stored procedure call per line, using one method for
 * cardholder records and another for monetary records. Each line carries pIDArquivo, pNRLinha and
 * pDataArquivo first, and every other value is passed through unchanged.
 */
using System;
using IXTEREN.Util.Dados;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    internal class DispatcherDock : DispatcherBaseJD
    {
        private const string PROC_DOCK_MONETARIO_INCLUIR = "JD_SP_DOCK_MONETARIO_INCLUIR";
        private const string PROC_DOCK_PORTADOR_INCLUIR = "JD_SP_DOCK_PORTADOR_INCLUIR";

        /// <summary>
        /// No value is checked or converted here: income and global limit are double, the birth and
        /// issue dates are DateTime, and the card expiry date stays a string.
        /// </summary>
        public void IncluirLinhaDockPortador(
        int pIDArquivo,
        int pNRLinha,
        DateTime pDataArquivo,
        string pCpf, 
        string pUf, 
        string pNome,
        string pEstado_civil,
        string pSexo,
        string pNacionalidade,
        string pNome_mae,
        string pNome_pai,
        DateTime pData_nascimento,
        string pNaturalidade,
        string pUf_naturalidade,
        string pProfissao,
        double pRenda,
        string pNome_empresa,
        string pDDD_residencial,
        string pTelefone_residencial,
        string pDDD_celular,
        string pTelefone_celular,
        string pEmail,
        string pTipo_documento,
        string pNumero_documento,
        string pOrgao_emissor,
        DateTime pData_emissao,
        string pUf_emissao,
        string pLogradouro,
        string pNumero,
        string pComplemento,
        string pBairro,
        string pCidade,
        string pData_vencimento_cartao,
        string pNumero_cartao,
        double pLimite_global)
        {
            // The 35 values follow the declared parameter order, and position is the only thing
            // linking them to the procedure's parameters, so adding or removing one in the middle
            // shifts all later ones.
            object[] parametros = new object[] { pIDArquivo,
        pNRLinha,
        pDataArquivo,
        pCpf, 
        pUf, 
        pNome,
        pEstado_civil,
        pSexo,
        pNacionalidade,
        pNome_mae,
        pNome_pai,
        pData_nascimento,
        pNaturalidade,
        pUf_naturalidade,
        pProfissao,
        pRenda,
        pNome_empresa,
        pDDD_residencial,
        pTelefone_residencial,
        pDDD_celular,
        pTelefone_celular,
        pEmail,
        pTipo_documento,
        pNumero_documento,
        pOrgao_emissor,
        pData_emissao,
        pUf_emissao,
        pLogradouro,
        pNumero,
        pComplemento,
        pBairro,
        pCidade,
        pData_vencimento_cartao,
        pNumero_cartao,
        pLimite_global};
            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCK_PORTADOR_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Amounts and rates are double, while several dates, the installment count and
        /// pValor_cessao are strings, so their format is whatever the caller supplies.
        /// </summary>
        public void IncluirLinhaDockMonetario(
        int pIDArquivo,
        int pNRLinha,
        DateTime pDataArquivo,
        string pCpf,
        string pTipo_documento,
        string pNumero_controle,
        double pValor,
        double pValor_futuro,
        string pValor_cessao,
        string pData_originacao,
        string pData_primeiraparcela,
        string pData_ultimaparcela,
        string pNumero_parcelas,
        double pValor_parcelas,
        string pData_emissao,
        string pVencimento,
        double pValor_iof,
        double pTaxajuros_remuneratorios,
        double pTaxajuros_mora,
        double pMulta,
        double pTaxajuros_mensal,
        double pTaxajuros_anual,
        double pCet_mensal,
        double pCet_anual,
        double pCarencia_dias,
        string pNome_estabelecimento)
        {
            // As with the cardholder line, the 26 values follow the declared parameter order, and
            // position is their only link to the procedure's parameters.
            object[] parametros = new object[] { pIDArquivo,
        pNRLinha,
        pDataArquivo,
        pCpf,
        pTipo_documento,
        pNumero_controle,
        pValor,
        pValor_futuro,
        pValor_cessao,
        pData_originacao,
        pData_primeiraparcela,
        pData_ultimaparcela,
        pNumero_parcelas,
        pValor_parcelas,
        pData_emissao,
        pVencimento,
        pValor_iof,
        pTaxajuros_remuneratorios,
        pTaxajuros_mora,
        pMulta,
        pTaxajuros_mensal,
        pTaxajuros_anual,
        pCet_mensal,
        pCet_anual,
        pCarencia_dias,
        pNome_estabelecimento};
            AcessoTabelasJD.ExecutarRequisicao(PROC_DOCK_MONETARIO_INCLUIR, ref parametros);
        }
    }
}
