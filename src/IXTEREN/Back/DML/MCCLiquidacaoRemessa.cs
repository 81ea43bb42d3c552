/*
 * Classes that describe a settlement remittance as XML rooted at Remessa, plus the request
 * envelope and response that go with it. The tree runs from MCCLiquidacaoRemessa through Fundo and
 * Liquidacoes to one Liquidacao with one Cedente, whose Titulos holds the list of settled items,
 * each with its own Sacado. Unlike the acquisition layout, the root has CNPJOriginador and no
 * payment section, and the Sacado here has no address.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Entidade de Requisição enviada para MCC
    /// </summary>
    [Serializable]
    public class MCCRemessaLiquidacao
    {
        /// <summary>
        /// Same four lower-case string fields as MCCRemessaAquisicao; their names become the
        /// request keys, so keep the two envelopes in step if either changes.
        /// </summary>
        public string handshake { get; set; }

        public string tipo { get; set; }

        public string hash { get; set; }

        public string arquivo { get; set; }
    }

    /// <summary>
    /// Entidade de mapeamento do layout de Liquidacao da MCC
    /// </summary>
    [Serializable, XmlRoot("Remessa")]
    public class MCCLiquidacaoRemessa
    {
        public string Identificacao { get; set; }

        public string DataGeracao { get; set; }

        public MCCLiquidacaoRemessa_Fundo Fundo { get; set; }

        public string CNPJCustodiante { get; set; }

        public string CNPJOriginador { get; set; }

        public MCCLiquidacaoRemessa_Liquidacoes Liquidacoes { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Fundo
    {
        public string CNPJ { get; set; }

        public string Nome { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Liquidacoes
    {
        public MCCLiquidacaoRemessa_Liquidacoes_Liquidacao Liquidacao { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Liquidacoes_Liquidacao
    {
        public MCCLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente Cedente { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente
    {
        public string TipoPessoaMF { get; set; }

        public string CPFCNPJ { get; set; }

        public string Nome { get; set; }

        public MCCLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente_Titulos Titulos { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Liquidacoes_Liquidacao_Cedente_Titulos
    {
        /// <summary>
        /// The item type keeps an Aquisicoes-based name even though it sits under Liquidacoes.
        /// XmlSerializer uses that class name for each child element inside Titulo, so renaming the
        /// class changes the output.
        /// </summary>
        public List<MCCLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo> Titulo { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo
    {
        public string TipoAtivo {get; set;}

        public string NumeroTitulo {get; set;}

        public string NumeroControleParticipante {get; set;}

        public string NumeroDocumento {get; set;}

        public string CMC7 {get; set;}

        public string DataVencimento {get; set;}

        /// <summary>
        /// ValorNominal, ValorLiquidacao and ValorResidual are doubles and are always emitted, as 0
        /// when unset. The dates, including DataLiquidacao, are strings that the caller formats.
        /// </summary>
        public double ValorNominal {get; set;}

        public string FormaLiquidacao { get; set; }

        public string DataEmissao { get; set; }
        
        public string DataAquisicao { get; set; }

        public string DataLiquidacao { get; set; }

        public double ValorLiquidacao { get; set; }

        public double ValorResidual { get; set; }

        /// <summary>
        /// Sacado is declared last, so its element follows the settlement fields; reordering these
        /// properties changes the element order in the XML.
        /// </summary>
        public MCCLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado Sacado { get; set; }
    }

    [Serializable]
    public class MCCLiquidacaoRemessa_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado
    {
        public string TipoPessoaMF { get; set; }

        public string CPFCNPJ { get; set; }

        public string Nome { get; set; }
    }

    /// <summary>
    /// Entidade de Mapeamento do XML de Retorno de Envio de Remessa de Liquidacao MCCARG
    /// </summary>
    public class ResponseRemessaLiquidacaoMCC
    {
        /// <summary>
        /// Same shape as the acquisition response; retorno reads as 0 when the reply omits it.
        /// </summary>
        public string id_unico { get; set; }

        public int retorno { get; set; }

        public string mensagem { get; set; }

        /// <summary>
        /// Mensagem de erro retornada pela MCC em InglÊs
        /// </summary>
        public string message { get; set; }
    }
}
