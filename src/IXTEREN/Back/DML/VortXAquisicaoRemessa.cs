/*
 * Object model for an acquisition remittance serialized to XML. The root carries the
 * identification, generation date, fund and custodian. A chain of nested classes leads from the
 * acquisition instruction down to the cedente, its list of titles, and each title's debtor and
 * address. A separate branch holds the cession payment. ResponseRemessaAquisicaoVortX stands
 * outside this tree, with an id, an integer code and two message fields.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// XmlRoot names the root element Remessa; nested elements take their names from the property
    /// names, not from these long class names.
    /// </summary>
    [Serializable()]
    [XmlRoot("Remessa")]
    public class VortXAquisicaoRemessa
    {
        public string Identificacao { get; set; }
        public string DataGeracao { get; set; }
        public VortXAquisicaoRemessa_Fundo Fundo { get; set; }
        public string CNPJCustodiante { get; set; }
        /// <summary>
        /// Instrucoes, Aquisicoes and Aquisicao each wrap exactly one child, so one remittance
        /// describes a single acquisition from a single cedente.
        /// </summary>
        public VortXAquisicaoRemessa_Instrucoes Instrucoes { get; set; }
        public VortXAquisicaoRemessa_Pagamentos Pagamentos { get; set; }

    }

    [Serializable]
    public class VortXAquisicaoRemessa_Fundo
    {
        public string CNPJ { get; set; }
        public string Nome { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes
    {
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes Aquisicoes { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes
    {
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao Aquisicao { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao
    {
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente Cedente { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente
    {
        public string TipoPessoaMF { get; set; }
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public string Coobrigacao { get; set; }
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos Titulos { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos
    {
        /// <summary>
        /// The only list in this tree, so one cedente can carry many titles; a null list leaves the
        /// cedente with no titles written.
        /// </summary>
        public List<VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo> Titulo { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo
    {
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado Sacado { get; set; }
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_DadosTitulos DadosTitulos { get; set; }
        /// <summary>
        /// Held as a plain string; whatever the caller puts here is written as element text.
        /// </summary>
        public string ZipLastros { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_DadosTitulos
    {
        public string TipoAtivo { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string NumeroDocumento { get; set; }
        /// <summary>
        /// Dates are strings, not DateTime, so the output holds exactly the text and format the
        /// caller supplies.
        /// </summary>
        public string DataEmissao { get; set; }
        public string DataAquisicao { get; set; }
        public string DataVencimento { get; set; }
        /// <summary>
        /// Amounts are double; XmlSerializer writes them in invariant culture, with a dot as
        /// decimal separator on any machine locale.
        /// </summary>
        public double ValorPresente { get; set; }
        public double ValorNominal { get; set; }
        public double ValorCusto { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado
    {
        public string TipoPessoaMF { get; set; }
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado_Endereco Endereco { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Instrucoes_Aquisicoes_Aquisicao_Cedente_Titulos_Titulo_Sacado_Endereco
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
    public class VortXAquisicaoRemessa_Pagamentos
    {
        /// <summary>
        /// A single PagamentoCessao, so one remittance carries one cession payment.
        /// </summary>
        public VortXAquisicaoRemessa_Pagamentos_PagamentoCessao PagamentoCessao { get; set; }
    }

    [Serializable]
    public class VortXAquisicaoRemessa_Pagamentos_PagamentoCessao
    {
        public string CodigoBanco { get; set; }
        public string CodigoAgencia { get; set; }
        /// <summary>
        /// dvAgencia and dvConta keep their lowercase names, which become the element names as
        /// written.
        /// </summary>
        public string dvAgencia { get; set; }
        public string Conta { get; set; }
        public string dvConta { get; set; }
        public string CPFCNPJ { get; set; }
        public double ValorTransacao { get; set; }
        public string NomeTitular { get; set; }
    }

    /// <summary>
    /// No Serializable or XML attributes; lowercase members such as id_unico keep their names, and
    /// both mensagem and message are present.
    /// </summary>
    public class ResponseRemessaAquisicaoVortX
    {
        public string id_unico { get; set; }
        public int retorno { get; set; }
        public string mensagem { get; set; }
        public string message { get; set; }
    }
}
