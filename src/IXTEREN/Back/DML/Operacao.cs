using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Named list of loan operations.
    /// </summary>
    [Serializable]
    public class Operacoes : List<IXTEREN.Back.DML.Operacao>
    {
        public Operacoes()
            : base()
        {
        }

        public Operacoes(List<IXTEREN.Back.DML.Operacao> pList)
            : base(pList)
        {
        }
    }

    /// <summary>
    /// Full record of a loan operation: amounts, parties, dates, and rates under four day-count
    /// bases.
    /// </summary>
    [Serializable]
    public class Operacao
    {
        /// <summary>
        /// Número da operação
        /// </summary>
        public string NumeroOperacao { get; set; }

        /// <summary>
        /// Número da operação externo
        /// </summary>
        public string NumeroOperacaoExterna { get; set; }

        /// <summary>
        /// Tipo da operação de back office
        /// </summary>
        public TiposBack.TipoOperacaoBackOffice TipoOperacaoBackOffice { get; set; }

        /// <summary>
        /// Número de proposta
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        /// Tipo da proposta
        /// </summary>
        public TiposBack.TipoProposta TipoProposta { get; set; }

        /// <summary>
        /// Descrição da proposta
        /// </summary>
        public string TipoPropostaDescricao { get; set; }

        /// <summary>
        /// Código do Cliente
        /// </summary>
        public int CodigoCliente { get; set; }

        /// <summary>
        /// Codigo do Proponente
        /// </summary>
        public int CodigoProponente { get; set; }

        /// <summary>
        /// Data base da operação
        /// </summary>
        public DateTime DataBase { get; set; }

        /// <summary>
        /// Valor solicitado pelo cliente
        /// </summary>
        public double ValorSolicitado { get; set; }

        /// <summary>
        /// Valor do IOF
        /// </summary>
        public double ValorIOF { get; set; }

        /// <summary>
        /// Valor financiado pela operação
        /// </summary>
        public double ValorFinanciado { get; set; }

        /// <summary>
        /// Prazo da operação
        /// </summary>
        public int Prazo { get; set; }

        /// <summary>
        /// Valor da parcela de operação
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        /// Valor bruto da operação
        /// </summary>
        public double ValorBruto { get; set; } 

        /// <summary>
        /// Valor liquido da operação
        /// </summary>
        public double ValorLiquido { get; set; }

        /// <summary>
        /// Valor Compra Divida da operação
        /// </summary>
        public double ValorCompra { get; set; }

        /// <summary>
        /// Valor Refin Divida Interna Banco da operação
        /// </summary>
        public double ValorRefin { get; set; }

        /// <summary>
        /// Valor Despesas adm
        /// </summary>
        public double ValorDespesas { get; set; }

        /// <summary>
        /// Valor da Tarifa de cadastro
        /// </summary>
        public double ValorTC { get; set; }

        /// <summary>
        /// Valor da Comissão da Operacao
        /// </summary>
        public double ValorComissao { get; set; }

        /// <summary>
        /// Valor do Seguro da Operacao
        /// </summary>
        public double ValorSeguro { get; set; }

        /// <summary>
        /// Codigo da Matriz
        /// </summary>
        public int CodigoMatriz { get; set; }

        /// <summary>
        /// Nome da matriz
        /// </summary>
        public string NomeMatriz { get; set; }

        /// <summary>
        /// Codigo da Promotora
        /// </summary>
        public int CodigoPromotora { get; set; }

        /// <summary>
        /// Nome da Promotora
        /// </summary>
        public string NomePromotora { get; set; }

        /// <summary>
        /// Codigo do Gerente
        /// </summary>
        public int CodigoGerente { get; set; }

        /// <summary>
        /// Nome do Gerente
        /// </summary>
        public string NomeGerente { get; set; }

        /// <summary>
        /// Codigo do Operador
        /// </summary>
        public int CodigoOperador { get; set; }

        /// <summary>
        /// Nome do Operador
        /// </summary>
        public string NomeOperador { get; set; }

        /// <summary>
        /// Codigo da Loja
        /// </summary>
        public int CodigoLoja { get; set; }

        /// <summary>
        /// Nome da Loja
        /// </summary>
        public string NomeLoja { get; set; }

        /// <summary>
        /// Codigo do empregador da Operacao
        /// </summary>
        public int CodigoEmpregador { get; set; }

        /// <summary>
        /// Nome do Emprtegador
        /// </summary>
        public string NomeEmpregador { get; set; }

        /// <summary>
        /// Codigo do Orgao
        /// </summary>
        public int CodigoOrgao { get; set; }

        /// <summary>
        /// Nome do Orgao
        /// </summary>
        public string NomeOrgao { get; set; }

        /// <summary>
        /// Codigo do Produto
        /// </summary>
        public int CodigoProduto { get; set; }

        /// <summary>
        /// Nome do Produto
        /// </summary>
        public string NomeProduto { get; set; }

        /// <summary>
        /// ID da tabela da operacao
        /// </summary>
        public int IDTabela { get; set; }

        /// <summary>
        /// Codigo da Tabela
        /// </summary>
        public string CodigoTabela { get; set; }

        /// <summary>
        /// Descrição da Tabela
        /// </summary>
        public string DescricaoTabela { get; set; }

        /// <summary>
        /// Coeficiente da operacao
        /// </summary>
        public double Coeficiente { get; set; }

        /// <summary>
        /// Data do Primeiro Vencimento 
        /// </summary>
        public DateTime Data1Vcto { get; set; }

        /// <summary>
        /// Data do Ultimo Vencimento
        /// </summary>
        public DateTime DataUltVcto { get; set; }

        /// <summary>
        /// Data da integração
        /// </summary>
        public DateTime DataDeIntegracao { get; set; }

        /// <summary>
        /// Data de Liquidacao
        /// </summary>
        public DateTime DataLiquidacao { get; set; }

        /// <summary>
        /// Indica se operação foi estornada.
        /// </summary>
        public bool OperacaoEstornada { get; set; }

        /// <summary>
        /// Quantidade de Parcelas Liquidadas
        /// </summary>
        public int QuantidadeParcelasLiquidadas { get; set; }

        /// <summary>
        /// Taxa da operação ao mês utilizando o "Ano Padrão RalviVo"
        /// </summary>
        public double TaxaAP_AM { get; set; }

        /// <summary>
        /// Taxa da operação ao ano utilizando o "Ano Padrão RalviVo"
        /// </summary>
        public double TaxaAP_AA { get; set; }

        /// <summary>
        /// Taxa da operação ao mês utilizando o "Ano Comercial"
        /// </summary>
        public double TaxaCL_AM { get; set; }

        /// <summary>
        /// Taxa da operação ao ano utilizando o "Ano Comercial"
        /// </summary>
        public double TaxaCL_AA { get; set; }

        /// <summary>
        /// Taxa da operação ao mês utilizando o "Ano Civil"
        /// </summary>
        public double TaxaCET_AM { get; set; }

        /// <summary>
        /// Taxa da operação ao ano utilizando o "Ano Civil"
        /// </summary>
        public double TaxaCET_AA { get; set; }

        /// <summary>
        /// Taxa da operação ao mês utilizando o "Ano Real"
        /// </summary>
        public double TaxaNOM_AM { get; set; }

        /// <summary>
        /// Taxa da operação ao ano utilizando o "Ano Real"
        /// </summary>
        public double TaxaNOM_AA { get; set; }

        /// <summary>
        /// Código da Modalidade
        /// </summary>
        public int CodigoModalidade { get; set; }

        /// <summary>
        /// Descrição da Modalidade.
        /// </summary>
        public string NomeModalidade { get; set; }

        /// <summary>
        /// Código do Usuário Analista
        /// </summary>
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Usuário Digitador
        /// </summary>
        public int UsuarioDigitador { get; set; }

        /// <summary>
        /// Nome do Usuário Digitador
        /// </summary>
        public string NomeUsuarioDigitador { get; set; }

        /// <summary>
        /// Número da Operação Consignada
        /// </summary>
        public string NumeroOperacaoConsignada { get; set; }

        /// <summary>
        /// ID da Formalizacao
        /// </summary>
        public string IDFormalizacao { get; set; }

        /// <summary>
        /// ADE da Operação
        /// </summary>
        public string ADE { get; set; }

        /// <summary>
        /// Cliente que tem a operação
        /// </summary>
        public Cliente Cliente { get; set; }

        /// <summary>
        /// Indica se a operação foi cedida
        /// </summary>
        public bool OperacaoCedida { get; set; }

        /// <summary>
        /// Número da Autorização de Desconto
        /// </summary>
        public string NumeroAutorizacao { get; set; }

        /// <summary>
        /// Número do Compromisso
        /// </summary>
        public string NumeroCompromisso { get; set; }

        /// <summary>
        /// Beneficiarios da Operacao
        /// </summary>
        public OperacaoBeneficiarios Beneficiarios { get; set; }

        /// <summary>
        /// ID Externo da Operacao
        /// </summary>
        public string IDExterno { get; set; }

        /// <summary>
        /// Layout da Operacao Consignada
        /// </summary>
        public string LayoutConsig { get; set; }

        /// <summary>
        /// Valor Premio do Seguro da Operacao
        /// </summary>
        public double ValorPremio { get; set; }

        /// <summary>
        /// Codigo do Clube de Beneficios
        /// </summary>
        public int CodigoClubeBeneficios { get; set; }

        /// <summary>
        /// Nome do Clube de Beneficios
        /// </summary>
        public string NomeClubeBeneficios { get; set; }

        /// <summary>
        /// Numero do Cartao
        /// </summary>
        public string NumeroCartao { get; set; }

        /// <summary>
        /// Operacao Averbada
        /// </summary>
        public string OperacaoAverbada { get; set; }
    }
}
