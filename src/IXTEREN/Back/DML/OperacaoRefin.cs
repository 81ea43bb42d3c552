using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Named list of operations eligible for refinancing.
    /// </summary>
    [Serializable]
    public class OperacoesRefin : List<IXTEREN.Back.DML.OperacaoRefin>
    {
        public OperacoesRefin()
            : base()
        {
        }

        public OperacoesRefin(List<IXTEREN.Back.DML.OperacaoRefin> pList)
            : base(pList)
        {
        }
    }

    /// <summary>
    /// Snapshot of an existing operation considered for refinancing, with its balance and
    /// installment counts.
    /// </summary>
    [Serializable]
    public class OperacaoRefin
    {
        /// <summary>
        /// Numero de Proposta
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        /// Número da Operação
        /// </summary>
        public string NumeroOperacao { get; set; }

        /// <summary>
        /// Número da Operação renegociada
        /// </summary>
        public string NumeroOperacaoRenegociada { get; set; }

        /// <summary>
        /// CPF do cliente
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Código do Cliente
        /// </summary>
        public string CodigoCliente { get; set; }

        /// <summary>
        /// Número da Matrícula
        /// </summary>
        public string Matricula { get; set; }

        /// <summary>
        /// Valor das Parcelas
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        /// Valor Saldo da Operação
        /// </summary>
        public double SaldoOperacao { get; set; }

        /// <summary>
        /// Quantidade de Parcelas
        /// </summary>
        public int QuantidadeDeParcelas { get; set; }

        /// <summary>
        /// Qtde de parcelas Pagas
        /// </summary>
        public int ParcelasPagas { get; set; }

        /// <summary>
        /// Qtde de Parcelas Atualmente em Aberto
        /// </summary>
        public int ParcelasEmAberto { get; set; }

        /// <summary>
        /// Quantidade de Parcelas Vencidas
        /// </summary>
        public int QuantidadeParcelasVencidas { get; set; }

        /// <summary>
        /// Quantidade de Parcelas A Vencer
        /// </summary>
        public int QuantidadeParcelasAVencer { get; set; }

        /// <summary>
        /// Data Base da Operação
        /// </summary>
        public DateTime DataBase { get; set; }

        /// <summary>
        /// Data do Último Vencimento
        /// </summary>
        public DateTime DataUltimoVencimento { get; set; }

        /// <summary>
        /// Taxa da Operação ao Mês (AP).
        /// </summary>
        public double TaxaOpMes { get; set; }

        /// <summary>
        /// Taxa da Operação ao Ano (AP).
        /// </summary>
        public double TaxaOpAno { get; set; }

        /// <summary>
        /// Indica se Permitido o Refin na Operação
        /// </summary>
        public bool PermiteRefinanciamento { get; set; }

        /// <summary>
        /// Observação da Operação
        /// </summary>
        public string Observacao { get; set; }

        /// <summary>
        /// ID da operação no sistema exterior
        /// </summary>
        public string IDExterno { get; set; }

        /// <summary>
        /// Número de Autorização de Desconto
        /// </summary>
        public string ADE { get; set; }

        /// <summary>
        /// Codigo do Banco
        /// </summary>
        public string CodigoBanco { get; set; }

        /// <summary>
        /// Código da Promotora da Operação
        /// </summary>
        public int CodigoPromotora { get; set; }

        /// <summary>
        /// Código da Empregador da Operação
        /// </summary>
        public int CodigoEmpregador { get; set; }

        /// <summary>
        /// Código da Órgão da Operação
        /// </summary>
        public int CodigoOrgao { get; set; }

        /// <summary>
        /// ID do Grupo de Cessao Crédito
        /// </summary>
        public int CodigoFIDC { get; set; }

        /// <summary>
        /// Descricao do FIDC da Operação
        /// </summary>
        public string DescricaoFIDC { get; set; }

        /// <summary>
        /// Número do Contrato Externo
        /// </summary>
        public string NumeroContratoExterno { get; set; }

        /// <summary>
        /// Parcelas que foram refinanciadas
        /// </summary>
        public ParcelasRefin ParcelasRefinanciadas { get; set; }
    }
}
