/*
 * Object model for a liquidation remittance serialized to XML under the root element Remessa. The
 * header names the fund, custodian and originator. A chain of single-child wrappers leads to one
 * cedente, whose Titulos list holds each settled title with its amounts, liquidation data and
 * debtor. ResponseRemessaLiquidacaoVortX is a separate, unattributed shape with an id, an integer
 * code and two message fields.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    [Serializable()]
    [XmlRoot("Remessa")]
    public class VortXLiquidacaoRemessa
    {
        public string Identificacao { get; set; }
        public string DataGeracao { get; set; }
        public VortXLiquidacaoRemessa_Fundo Fundo { get; set; }
        public string CNPJCustodiante { get; set; }
        public string CNPJOriginador { get; set; }
        public VortXLiquidacaoRemessa_Liquidacoes Liquidacoes { get; set; }
    }

    [Serializable]
    public class VortXLiquidacaoRemessa_Fundo
    {
        public string CNPJ { get; set; }
        public string Nome { get; set; }
    }

    [Serializable]
    public class VortXLiquidacaoRemessa_Liquidacoes
    {
        public VortXLiquidacaoRemessa_Liquidacoes_Liquidacao Liquidacao { get; set; }
    }

    [Serializable]
    public class VortXLiquidacaoRemessa_Liquidacoes_Liquidacao
    {
        public VortXLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente Cedente { get; set; }
    }

    [Serializable]
    public class VortXLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente
    {
        public string TipoPessoaMF { get; set; }
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public VortXLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente_Titulos Titulos { get; set; }
    }

    [Serializable]
    public class VortXLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente_Titulos
    {
        /// <summary>
        /// Each entry is one title being settled, with its own debtor; this is the only list, so
        /// all titles belong to the one cedente above.
        /// </summary>
        public List<VortXLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo> Titulo { get; set; }
    }

    [Serializable]
    public class VortXLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo
    {
        public string TipoAtivo { get; set; }
        public string NumeroTitulo { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string NumeroDocumento { get; set; }
        public string CMC7 { get; set; }
        public string DataVencimento { get; set; }
        public double ValorNominal { get; set; }
        /// <summary>
        /// FormaLiquidacao and the date fields are free strings, so their codes and formats come
        /// entirely from the caller.
        /// </summary>
        public string FormaLiquidacao { get; set; }
        public string DataEmissao { get; set; }
        public string DataAquisicao { get; set; }
        public string DataLiquidacao { get; set; }
        /// <summary>
        /// ValorLiquidacao and ValorResidual are doubles written in invariant culture by
        /// XmlSerializer, with no rounding applied here.
        /// </summary>
        public double ValorLiquidacao { get; set; }
        public double ValorResidual { get; set; }
        public VortXLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado Sacado { get; set; }
    }

    /// <summary>
    /// The debtor carries only person type, document and name; unlike the acquisition model, it has
    /// no address.
    /// </summary>
    [Serializable]
    public class VortXLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado
    {
        public string TipoPessoaMF { get; set; }
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
    }

    public class ResponseRemessaLiquidacaoVortX
    {
        public string id_unico { get; set; }
        public int retorno { get; set; }
        public string mensagem { get; set; }
        public string message { get; set; }
    }
}
