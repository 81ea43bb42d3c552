/*
 * Classes that describe an acquisition remittance for MCC as an XML document rooted at Remessa,
 * with a flat request envelope and a response type beside it. XmlSerializer walks from
 * MCCAquisicaoRemessa down through Fundo, Instrucoes, Aquisicoes, Aquisicao, Cedente and Titulos
 * to each Titulo, writing one element per public property in declaration order. Dates are plain
 * strings, so whoever fills the tree fixes their format. Amounts are doubles, which XmlSerializer
 * writes in invariant culture. Each level above Titulos holds a single object, so one document
 * carries only one acquisition for one cedente, while Titulo may repeat.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Flat request envelope of four strings, kept apart from the Remessa tree. Its lower-case
    /// property names stand as they are, so a serializer that maps by name emits exactly these
    /// keys, and renaming any of them changes the request.
    /// </summary>
    [Serializable]
    public class MCCRemessaAquisicao
    {
        public string handshake { get; set; }

        public string tipo { get; set; }

        public string hash { get; set; }

        public string arquivo { get; set; }
    }

    /// <summary>
    /// XmlRoot names the root element Remessa instead of the class name. The nested classes carry
    /// no XML attributes, so their element names come from the property names.
    /// </summary>
    [Serializable, XmlRoot("Remessa")]
    public class MCCAquisicaoRemessa
    {
        public string Identificacao { get; set; }

        public string DataGeracao { get; set; }

        public MCCAquisicaoRemessa_Fundo Fundo { get; set; }

        public string CNPJCustodiante { get; set; }

        public MCCAquisicaoRemessa_Instrucoes Instrucoes { get; set; }

        public MCCAquisicaoRemessa_Pagamentos Pagamentos { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Fundo
    {
        public string CNPJ { get; set; }

        public string Nome { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes
    {
        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes Aquisicoes { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes
    {
        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao Aquisicao { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao
    {
        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente Cedente { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente
    {
        public string TipoPessoaMF { get; set; }

        public string CPFCNPJ { get; set; }

        public string Nome { get; set; }

        public string Coobrigacao { get; set; }

        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos Titulos { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos
    {
        /// <summary>
        /// XmlSerializer writes this untagged list as a Titulo element holding one child per item,
        /// named after the item class. A null list is left out of the output, and an empty one
        /// yields an empty Titulo element.
        /// </summary>
        public List<MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo> Titulo { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo
    {
        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado Sacado { get; set; }

        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_DadosTitulos DadosTitulos { get; set; }

        public string ZipLastros { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_DadosTitulos
    {
        public string TipoAtivo { get; set; }

        public string NumeroControleParticipante { get; set; }

        public string NumeroDocumento { get; set; }

        public string DataEmissao { get; set; }

        public string DataAquisicao { get; set; }

        public string DataVencimento { get; set; }

        /// <summary>
        /// The three amounts are non-nullable doubles, so they are always written, as 0 when never
        /// set.
        /// </summary>
        public double ValorPresente { get; set; }

        public double ValorNominal { get; set; }

        public double ValorCusto { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado
    {
        public string TipoPessoaMF { get; set; }

        public string CPFCNPJ { get; set; }

        public string Nome { get; set; }

        public MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado_Endereco Endereco { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado_Endereco
    {
        public string CEP { get; set; }

        public string Logradouro { get; set; }

        public string Numero { get; set; }

        public string Complemento { get; set; }

        public string Bairro { get; set; }

        public string Municipio { get; set; }

        public string UF { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Pagamentos
    {
        public MCCAquisicaoRemessa_Pagamentos_PagamentoCessao PagamentoCessao { get; set; }
    }

    [Serializable]
    public class MCCAquisicaoRemessa_Pagamentos_PagamentoCessao
    {
        public string CodigoBanco { get; set; }

        public string CodigoAgencia { get; set; }

        public string dvAgencia { get; set; }

        public string Conta { get; set; }

        public string dvConta { get; set; }

        public string CPFCNPJ { get; set; }

        /// <summary>
        /// ValorTransacao is a double and is always emitted; it is 0 if the caller never sets it.
        /// </summary>
        public double ValorTransacao { get; set; }

        public string NomeTitular { get; set; }
    }

    /// <summary>
    /// Response read back after sending. Because retorno is an int, an absent value reads as 0.
    /// mensagem and message are separate fields, and either may be the one filled.
    /// </summary>
    public class ResponseRemessaAquisicaoMCC
    {
        public string id_unico { get; set; }

        public int retorno { get; set; }

        public string mensagem { get; set; }

        /// <summary>
        /// Mensagem de erro retornada pela MCC em InglÊs
        /// </summary>
        public string message { get; set; }
    }
}
