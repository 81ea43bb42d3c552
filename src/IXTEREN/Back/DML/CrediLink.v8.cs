using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Root of the XML reply: XmlSerializer matches the document element "credilink_webservice" to
    /// this type, and every nested type takes its element name from the XmlElement on the property
    /// that holds it. A public parameterless constructor must stay available, because XmlSerializer
    /// builds each of these types through it.
    /// </summary>
    [Serializable]
    [XmlRoot("credilink_webservice")]
    public class CrediLinkCompleto : IConsultaExterna
    {
        /// <summary>
        /// Código de erro caso o CPF/CNPJ seja inválido ou outro erro no sistema
        /// </summary>
        public int CodigoErro
        {
            // This property has no XmlElement, so it maps to an element named exactly
            // "CodigoErro", and matching is case-sensitive. When the element is absent, the value
            // stays 0. Non-numeric or empty text makes deserialization throw instead of yielding a
            // code.
            get; set;
        }
        /// <summary>
        /// Mensagem de erro associada ao erro no CodigoErro
        /// </summary>
        public string MensagemErro
        {
            // Like CodigoErro, this maps to an element named exactly "MensagemErro". It stays null
            // when that element is absent.
            get; set;
        }

        /// <summary>
        /// Every child object below starts as an empty instance, so after deserialization a missing
        /// section still reads as a non-null, empty object. To tell "absent" from "empty", check
        /// the contents, not null. A setter given null replaces that default, and readers must then
        /// handle null themselves.
        /// </summary>
        private CrediLinkCompleto_consulta_ccf619 _ccf619 = new CrediLinkCompleto_consulta_ccf619();
        /// <summary>
        /// Retornará os dados principais do cliente como ccf, chq, alertas telefonicos entre outros.
        /// </summary>
        [XmlElement("consulta_ccf619")]
        public CrediLinkCompleto_consulta_ccf619 CCF619
        {
            get { return _ccf619; }
            set { _ccf619 = value; }
        }

        /// <summary>
        /// The same CrediLinkCompleto_Telefones type is reused for the owner's phones, parentes,
        /// vizinhos, moradores and comercial. Each of these sections is read as a list of
        /// &lt;telefone&gt; children, so a change to that type affects all five.
        /// </summary>
        private CrediLinkCompleto_Telefones _telefoneProprietario = new CrediLinkCompleto_Telefones();
        /// <summary>
        /// Lista de telefones associados ao cliente retornando os seguintes dados:
        /// Nome, Endereço (com cidade e UF), CPF, Operadora (fixo ou móvel), Status,
        /// dados do cliente (data de nascimento, mãe e sexo)
        /// </summary>
        [XmlElement("consulta_telefone_proprietario")]
        public CrediLinkCompleto_Telefones TelefoneProprietario
        {
            get { return _telefoneProprietario; }
            set { _telefoneProprietario = value; }
        }

        private CrediLinkCompleto_Emails _emailsProprietario = new CrediLinkCompleto_Emails();
        /// <summary>
        /// Emails associados ao cliente 
        /// </summary>
        [XmlElement("consulta_emails_proprietario")]
        public CrediLinkCompleto_Emails EmailsProprietario
        {
            get { return _emailsProprietario; }
            set { _emailsProprietario = value; }
        }

        /// <summary>
        /// Each relative is read as one &lt;telefone&gt; entry inside &lt;parentes&gt;. There is no
        /// separate grouping per relative.
        /// </summary>
        private CrediLinkCompleto_Telefones _parentes = new CrediLinkCompleto_Telefones();
        /// <summary>
        /// Lista de parentes do cliente com os telefones associados a cada parente.
        /// Retorna os mesmos dados de todos os telefones.
        /// </summary>
        [XmlElement("parentes")]
        public CrediLinkCompleto_Telefones Parentes
        {
            get { return _parentes; }
            set { _parentes = value; }
        }

        private CrediLinkCompleto_Telefones _vizinhos = new CrediLinkCompleto_Telefones();
        /// <summary>
        /// Lista de vizinhos com os seguintes dados:
        /// Nome, Endereço (com cidade e UF), Três telefones próximos ao CEP do cliente, 
        /// POde retornar dados do cliente com relação aos Vizinhos com o nome igual ou 
        /// parecido ao do cliente.
        /// </summary>
        [XmlElement("vizinhos")]
        public CrediLinkCompleto_Telefones Vizinhos
        {
            get { return _vizinhos; }
            set { _vizinhos = value; }
        }

        private CrediLinkCompleto_DadosSociedade _sociedades = new CrediLinkCompleto_DadosSociedade();
        /// <summary>
        /// Sociedades do cliente com os seguintes dados:
        /// Cargo na sociedade, endereço comercial, data de entrada, telefone na sociedade,
        /// CNPJ
        /// </summary>
        [XmlElement("dados_sociedades")]
        public CrediLinkCompleto_DadosSociedade Sociedades
        {
            get { return _sociedades; }
            set { _sociedades = value; }
        }

        private CrediLinkCompleto_Veiculos _veiculos = new CrediLinkCompleto_Veiculos();
        /// <summary>
        /// Lista de veículos associados ao cliente com os seguintes dados:
        /// Chassi, Placa, Renavam, Ano Modelo, Cor, Combustivel, Marca/Modelo,
        /// Endereço (Cidade e UF), Data Inclusão e Data Licença
        /// </summary>
        [XmlElement("veiculos")]
        public CrediLinkCompleto_Veiculos Veiculos
        {
            get { return _veiculos; }
            set { _veiculos = value; }
        }

        /// <summary>
        /// This list stays empty when the reply carries no &lt;obito&gt; section, so an empty
        /// Registro list is the normal case and is not an error.
        /// </summary>
        private CrediLinkCompleto_Obito _obito = new CrediLinkCompleto_Obito();
        /// <summary>
        /// Caso o cliente esteja na lista do cartório (isto é, morto)
        /// Retornará os seguintes dados:
        /// Nome do falecido, data de lavratura, data de nascimento, data da morte
        /// cartório da morte (cidade e UF), Nome da mãe
        /// </summary>
        [XmlElement("obito")]
        public CrediLinkCompleto_Obito Obito
        {
            get { return _obito; }
            set { _obito = value; }
        }

        private CrediLinkCompleto_Telefones _moradores = new CrediLinkCompleto_Telefones();
        /// <summary>
        /// Lista de moradores no endereço do cliente, com os dados:
        /// Nome, Endereço (Cidade e UF)
        /// </summary>
        [XmlElement("moradores")]
        public CrediLinkCompleto_Telefones Moradores
        {
            get { return _moradores; }
            set { _moradores = value; }
        }

        private CrediLinkCompleto_Telefones _comercial = new CrediLinkCompleto_Telefones();
        /// <summary>
        /// Telefones comerciais com o nome do dono da linha e o
        /// endereço comercial associado (Cidade e UF)
        /// </summary>
        [XmlElement("comercial")]
        public CrediLinkCompleto_Telefones Comercial
        {
            get { return _comercial; }
            set { _comercial = value; }
        }

        private CrediLinkCompleto_IPTUs _iptu = new CrediLinkCompleto_IPTUs();
        /// <summary>
        /// Lista de imóveis com dados do proprietário ou do possuidor, caso seja
        /// diferente do endereço encontrado do cliente
        /// annoBase, CPF, Nome, Endereço completo, Cidade e UF
        /// </summary>
        [XmlElement("iptu")]
        public CrediLinkCompleto_IPTUs IPTU
        {
            get { return _iptu; }
            set { _iptu = value; }
        }

        private CrediLinkCompleto_Trabalho _trabalho = new CrediLinkCompleto_Trabalho();
        /// <summary>
        /// Caso o cliente tenha emprego atualmente, esses dados serão retornados
        /// Número de PIS/PASEP, CTPS, CNAE (Atividade da Empresa), grau de instrução/escolaridade,
        /// CBO (Função dentro da empresa), genero, Data de Admissão
        /// </summary>
        [XmlElement("trabalho")]
        public CrediLinkCompleto_Trabalho Trabalho
        {
            get { return _trabalho; }
            set { _trabalho = value; }
        }

        /// <summary>
        /// Retorna a escolaridade do cliente de acordo do que é informado pela Receita Federal.
        /// Esse dados geralmente está em branco.
        /// </summary>
        [XmlElement("escolaridade")]
        public string Escolaridade
        {
            // Kept as raw text and often blank, so consumers must accept an empty string or null.
            get; set;
        }

        /// <summary>
        /// Caso o cliente tenha alguma sociedade e esteja no quadro de sócios, essa renda será preenchida de acordo da renda declarada na sociedade.
        /// Tipo Retorno: 0 a 99-Decimal (ex. 700.00)
        /// </summary>
        [XmlElement("rendapresumida")]
        public string RendaPresumida
        {
            // Kept as text, with a dot as the decimal separator, as in "700.00". Parse it with the
            // invariant culture: under a pt-BR culture the dot is a group separator, so "700.00"
            // would become 70000.
            get; set;
        }

        /// <summary>
        /// Because XmlElement sits on a list, each &lt;rendapj&gt; element appears directly under
        /// the root with no wrapper element, and each one becomes a single item. With no such
        /// elements, the list stays empty.
        /// </summary>
        private List<CrediLinkCompleto_RendaPJ> _rendaPJ = new List<CrediLinkCompleto_RendaPJ>();
        /// <summary>
        /// Caso o cliente tenha sociedades, a remuneração das sociedades é retornada nesse campo.
        /// </summary>
        [XmlElement("rendapj")]
        public List<CrediLinkCompleto_RendaPJ> RendaPJ
        {
            get { return _rendaPJ; }
            set { _rendaPJ = value; }
        }

        /// <summary>
        /// Each &lt;rendapf&gt; element sits directly under the root with no wrapper and adds one
        /// item to this list.
        /// </summary>
        private List<CrediLinkCompleto_RendaPF> _rendaPF = new List<CrediLinkCompleto_RendaPF>();
        /// <summary>
        /// Caso algum outro vinculo do cliente possua dados salariais no sistema, essas informações estarão preenchidas aqui
        /// </summary>
        [XmlElement("rendapf")]
        public List<CrediLinkCompleto_RendaPF> RendaPF
        {
            get { return _rendaPF; }
            set { _rendaPF = value; }
        }

        private CrediLinkCompleto_Empresa _empresa = new CrediLinkCompleto_Empresa();
        /// <summary>
        /// Dados do endereço do CNPJ do cliente
        /// dtinicio entrada
        /// cep , complemento, endereco
        /// número, bairro, cidade e UF
        /// CNAE e razaosocial
        /// </summary>
        [XmlElement("empresa")]
        public CrediLinkCompleto_Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        /// <summary>
        /// Each &lt;socios&gt; element under the root adds one item, with no wrapper element.
        /// Compare with CrediLinkCompleto_Empresa.CNPJ to see which firm the partners belong to.
        /// </summary>
        private List<CrediLinkCompleto_Socio> _socios = new List<CrediLinkCompleto_Socio>();
        /// <summary>
        /// Retorna uma lista de sócios com dados da firma com os seguintes dados:
        /// Nome, CPF, data de inicio na empresa, CNPJ na empresa como CNAE e data inicio
        /// </summary>
        [XmlElement("socios")]
        public List<CrediLinkCompleto_Socio> Socios
        {
            get { return _socios; }
            set { _socios = value; }
        }

    }

    /// <summary>
    /// Maps the &lt;consulta_ccf619&gt; section. Every field in it is plain text except the nested
    /// restriction, cheque and alert blocks.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619
    {
        private CrediLinkCompleto_consulta_ccf619_Restricoes_Bancarias _restricoes_bancarias = new CrediLinkCompleto_consulta_ccf619_Restricoes_Bancarias();
        /// <summary>
        /// Retorna todas as restrições bancarias com os seguintes dados:
        /// Quantidade de restrições bancarias, Banco (id), Agencia(id),
        /// Mensagem(restrição), Data (último registro) e a Quantidade de Restrições
        /// daquele registro
        /// </summary>
        [XmlElement("restricoes_bancarias")]
        public CrediLinkCompleto_consulta_ccf619_Restricoes_Bancarias Restricoes_Bancarias
        {
            get { return _restricoes_bancarias; }
            set { _restricoes_bancarias = value; }
        }

        /// <summary>
        /// Várias informações como:
        /// 
        /// Número_Protocolo, Tipo de Restrição, Nature, Franquia, Lm_Segmento, Lm_Ramo_Atividade, Matriz_Info_SPC_ID,
        /// Matriz_Info_SPC_Cnpj, Matriz_Info_SPC_Inicio_Historico, Historico_SPC_Segmento, Historico_SPC_Ramo_Atividade, Historico_SPC_Quant_Consultas_3_Meses,
        /// Historico_SPC_Quant_Consultas_6_Meses, Historico_SPC_Quant_30_Dias, Historico_SPC_Total_Consultas_Feitas_Ult_Semana, Informativo_SPC_1, Informativo_SPC_2,
        /// Informativo_SPC_3, Vendas_ativas, Primeira_Venda, Maior_venda_ativa, Media_sequencia_Positiva_12m, Valor_limite_minimo_vendas, Valor_limite_maximo_vendas,
        /// Pagamentos_realizados_12m_ate_5_dias, Pagamentos_realizados_12m_ate_15_dias, Pagamentos_realizados_12m_ate_30_dias, Pagamentos_realizados_12m_ate_31_90_dias,
        /// Pagamentos_realizados_12m_mais_90_dias, Ultimo_Pagamento_1, Ultimo_Pagamento_2, Ultimo_Pagamento_3, Sequencia_Atraso, Maior_Atraso_12_Meses, Media_Sequencia_Atraso_12_Meses,
        /// Valor_Limite_Minimo_Atrasados, Valor_Limite_Maximo_Atrasados, Media_Atraso_12_Meses, Media_Valor_Vendas_6_Meses, Media_Valor_Vendas_12_Meses, Score_Matriz_Info_1,
        /// Score_Matriz_Info_2, Score_Matriz_Info_3, Porte, Nome_do_Representante, Cargo_do_Representante, CPF_do_Representante, Cidade_Associação_Comercial
        /// 
        /// </summary>
        [XmlElement("info_restricao")]
        public string Info_Restricao
        {
            // A single string holding many sub-fields. The class does not split it, so any parsing
            // happens in the caller.
            get; set;
        }

        /// <summary>
        /// Nome Completo do Cliente
        /// </summary>
        [XmlElement("nome_completo")]
        public string Nome_Completo
        {
            get; set;
        }

        /// <summary>
        /// Status na receita Federal. Sugerimos que caso o status não seja Regular, barrar ou manter em analise
        /// </summary>
        [XmlElement("statusReceita")]
        public string Status_Receita
        {
            // Compared as raw text. Nothing here normalizes case or accents before a caller checks
            // for a regular status.
            get; set;
        }

        /// <summary>
        /// Campo com o CPF do cliente
        /// </summary>
        [XmlElement("cpf")]
        public string CPF
        {
            get; set;
        }

        /// <summary>
        /// Nomes do da Mãe do Cliente
        /// </summary>
        [XmlElement("filiacao")]
        public string Filiacao
        {
            get; set;
        }

        /// <summary>
        /// Identidade (RG) do Cliente
        /// </summary>
        [XmlElement("identidade")]
        public string Identidade
        {
            get; set;
        }

        /// <summary>
        /// Data de Nascimento Cliente
        /// </summary>
        [XmlElement("data_nascimento")]
        public string Data_Nascimento
        {
            // Kept as text without parsing, so the date format is whatever the service sends. It
            // can differ from the DD/MM/AAAA and AAAA-MM-DD formats noted on other fields.
            get; set;
        }

        /// <summary>
        /// Data de fundação da empresa (Caso a consulta seja feita com o CNPJ)
        /// </summary>
        [XmlElement("datafundacao")]
        public string Data_Fundacao
        {
            get; set;
        }

        /// <summary>
        /// Usado apenas em CPF. O signo da pessoa baseado nas informações da Receita Federal.
        /// Geralmente as consultas retornas em branco
        /// </summary>
        [XmlElement("signo")]
        public string Signo
        {
            get; set;
        }

        /// <summary>
        /// Código da consulta internamente numérica
        /// </summary>
        [XmlElement("codigo_consulta")]
        public string Codigo_Consulta
        {
            get; set;
        }

        /// <summary>
        /// Retorna o número de ocorrências internamente do CPF/CNPJ
        /// </summary>
        [XmlElement("consultas_realizadas")]
        public string Consultas_Realizadas
        {
            get; set;
        }

        private CrediLinkCompleto_consulta_ccf619_Restricoes_Lojistas _restricoes_lojistas = new CrediLinkCompleto_consulta_ccf619_Restricoes_Lojistas();
        /// <summary>
        /// Retorna as restrições lojistas do cliente com dados como:
        /// </summary>
        [XmlElement("restricoes_lojistas")]
        public CrediLinkCompleto_consulta_ccf619_Restricoes_Lojistas Restricoes_Lojistas
        {
            get { return _restricoes_lojistas; }
            set { _restricoes_lojistas = value; }
        }

        private CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados _cheques_Pre_Datados = new CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados();

        [XmlElement("cheques_pre_datados")]
        public CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados Cheques_Pre_Datados
        {
            get { return _cheques_Pre_Datados; }
            set { _cheques_Pre_Datados = value; }
        }

        private CrediLinkCompleto_consulta_ccf619_Alertas _alertas = new CrediLinkCompleto_consulta_ccf619_Alertas();
        /// <summary>
        /// Retorna os alertas de óbito do cliente. Geralmente tais registros estão vazio e não suportados.
        /// Nossa recomendação é tornar o campo Obito da classe CrediLinkCompleto como nulo.
        /// </summary>
        [XmlElement("alertas")]
        public CrediLinkCompleto_consulta_ccf619_Alertas Alertas
        {
            get { return _alertas; }
            set { _alertas = value; }
        }

    }

    /// <summary>
    /// Quantidade and the Restricao list are read independently. Nothing keeps Quantidade equal to
    /// Restricao.Count, so iterate the list instead of trusting the count.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Restricoes_Bancarias
    {
        /// <summary>
        /// Stays 0 when &lt;quantidade&gt; is absent. Non-numeric or empty text in that element
        /// makes the whole deserialization throw.
        /// </summary>
        private int _quant = 0;
        /// <summary>
        /// Retorna a quantidade de restrições bancarias 
        /// </summary>
        [XmlElement("quantidade")]
        public int Quantidade
        {
            get { return _quant; }
            set { _quant = value; }
        }

        /// <summary>
        /// Each &lt;restricao&gt; child adds one entry. With none, the list stays empty rather than
        /// null.
        /// </summary>
        private List<CrediLinkCompleto_consulta_ccf619_Restricao_Bancaria> _restricao = new List<CrediLinkCompleto_consulta_ccf619_Restricao_Bancaria>();
        /// <summary>
        /// Retorna todas as restrições com Mensagem(Descrição), Competencia (mes/ano), Banco, Agencia e quantidade de Restrições
        /// </summary>
        [XmlElement("restricao")]
        public List<CrediLinkCompleto_consulta_ccf619_Restricao_Bancaria> Restricao
        {
            get { return _restricao; }
            set { _restricao = value; }
        }
    }

    /// <summary>
    /// One bank restriction. All fields are strings, including Quantidade, unlike the int total on
    /// the container, so blank or non-numeric text is kept as is without failing.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Restricao_Bancaria
    {
        /// <summary>
        /// Descrição com erro que originou a restrição 
        /// </summary>
        [XmlElement("mensagem")]
        public string Mensagem { get; set; }

        /// <summary>
        /// Mês e ano da restrição (Formato dos retornos do SCR do Banco Central).
        /// </summary>
        [XmlElement("competencia")]
        public string Competencia
        {
            get; set;
        }

        /// <summary>
        /// Número da banco interno do Banco Central do Banco de Origem na restrição
        /// </summary>
        [XmlElement("banco")]
        public string Banco
        {
            get; set;
        }

        /// <summary>
        /// Importante para localização descrição do banco
        /// </summary>
        [XmlElement("agencia")]
        public string Agencia
        {
            get; set;
        }

        /// <summary>
        /// Quantidade da restrição naquele período
        /// </summary>
        [XmlElement("quantidade")]
        public string Quantidade
        {
            get; set;
        }
    }

    /// <summary>
    /// As with the bank restrictions, Quantidade is read separately from the list and is not
    /// checked against Restricao.Count.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Restricoes_Lojistas
    {
        /// <summary>
        /// Stays 0 when &lt;quantidade&gt; is absent. Non-numeric or empty text makes
        /// deserialization throw.
        /// </summary>
        private int _quant = 0;
        /// <summary>
        /// Retorna a quantidade de restrições Lojistas, atenção aqui é importante considerar as cobranças no nome do cliente
        /// </summary>
        [XmlElement("quantidade")]
        public int Quantidade
        {
            get { return _quant; }
            set { _quant = value; }
        }

        private List<CrediLinkCompleto_consulta_ccf619_Restricao_Lojista> _restricao = new List<CrediLinkCompleto_consulta_ccf619_Restricao_Lojista>();
        /// <summary>
        /// Retorna todas as restrições Lojistas com Mensagem(descrição), Data (da restrição), Credor, TipoDocumento e Valor
        /// </summary>
        [XmlElement("restricao")]
        public List<CrediLinkCompleto_consulta_ccf619_Restricao_Lojista> Restricao
        {
            get { return _restricao; }
            set { _restricao = value; }
        }
    }

    /// <summary>
    /// Data and Valor stay raw strings, so their format and decimal separator must be handled by
    /// the caller.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Restricao_Lojista
    {

        /// <summary>
        /// Descrição do protesto ou outro tipo de restrição
        /// </summary>
        [XmlElement("mensagem")]
        public string Mensagem
        {
            get; set;
        }

        /// <summary>
        /// Data na qual ficou com a restrição
        /// </summary>
        [XmlElement("data")]
        public string Data
        {
            get; set;
        }

        /// <summary>
        /// Nome da Empresa Emissora da ROdem
        /// </summary>
        [XmlElement("credor")]
        public string Credor
        {
            get; set;
        }

        /// <summary>
        /// Tipo de Documento no qual é uma restrição
        /// </summary>
        [XmlElement("tipodocumento")]
        public string TipoDocumento
        {
            get; set;
        }

        /// <summary>
        /// Valor da restrição
        /// </summary>
        [XmlElement("valor")]
        public string Valor
        {
            get; set;
        }

    }

    /// <summary>
    /// Quantidade and the Cheques list are not reconciled. The list holds exactly the
    /// &lt;cheque&gt; children that arrived.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados
    {
        /// <summary>
        /// Stays 0 without a &lt;quantidade&gt; element. Non-numeric or empty text in it makes
        /// deserialization throw.
        /// </summary>
        private int _quant = 0;
        /// <summary>
        /// Quantidade de cheques pré-datados
        /// </summary>
        [XmlElement("quantidade")]
        public int Quantidade
        {
            get { return _quant; }
            set { _quant = value; }
        }

        private List<CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados_Cheque> _cheques = new List<CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados_Cheque>();
        /// <summary>
        /// Retorna todas as restrições com Mensagem (nome da agencia emitente), Data (data restrição), ...
        /// </summary>
        [XmlElement("cheque")]
        public List<CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados_Cheque> Cheques
        {
            get { return _cheques; }
            set { _cheques = value; }
        }
    }
    /// <summary>
    /// Each &lt;cheque&gt; element becomes one instance. The dates and Valor are left as unparsed
    /// text.
    /// </summary>
    public class CrediLinkCompleto_consulta_ccf619_Cheques_Pre_Datados_Cheque
    {
        /// <summary>
        /// Data de emissão do cheque
        /// </summary>
        [XmlElement("emissao")]
        public string Emissao
        {
            get; set;
        }

        /// <summary>
        /// Código do banco de destino do cheque
        /// </summary>
        [XmlElement("banco")]
        public string Banco
        {
            get; set;
        }

        /// <summary>
        /// Número do cheque emitido
        /// </summary>
        [XmlElement("numerocheque")]
        public string NumeroCheque
        {
            get; set;
        }

        /// <summary>
        /// Vencimento do cheque
        /// </summary>
        [XmlElement("vencimento")]
        public string Vencimento
        {
            get; set;
        }

        /// <summary>
        /// Valor do cheque pré-datado
        /// </summary>
        [XmlElement("valor")]
        public string Valor
        {
            get; set;
        }

        /// <summary>
        /// Emitente do documento (Café, Pizzaria, Empório) etc.
        /// </summary>
        [XmlElement("cliente")]
        public string Cliente
        {
            get; set;
        }
    }

    /// <summary>
    /// Quantidade and the Alertas list are filled independently from &lt;quantidade&gt; and the
    /// &lt;alerta&gt; children.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Alertas
    {
        /// <summary>
        /// Stays 0 without a &lt;quantidade&gt; element. Non-numeric or empty text in it makes
        /// deserialization throw.
        /// </summary>
        private int _quant = 0;
        /// <summary>
        /// Retorna a quantidade de alertas
        /// </summary>
        [XmlElement("quantidade")]
        public int Quantidade
        {
            get { return _quant; }
            set { _quant = value; }
        }

        private List<CrediLinkCompleto_consulta_ccf619_Mensagem> _alertas = new List<CrediLinkCompleto_consulta_ccf619_Mensagem>();
        /// <summary>
        /// Retorna todos os alertas com Mensagem (descrição) e Data (do alerta)
        /// </summary>
        [XmlElement("alerta")]
        public List<CrediLinkCompleto_consulta_ccf619_Mensagem> Alertas
        {
            get { return _alertas; }
            set { _alertas = value; }
        }
    }

    /// <summary>
    /// Shared text and date pair used for each &lt;alerta&gt; entry.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_consulta_ccf619_Mensagem
    {
        /// <summary>
        /// Texto da Mesagem
        /// </summary>
        [XmlElement("mensagem")]
        public string Mensagem
        {
            get; set;
        }

        /// <summary>
        /// Data/hora do alerta
        /// </summary>
        [XmlElement("data")]
        public string Data
        {
            get; set;
        }
    }

    /// <summary>
    /// Wrapper whose only content is the repeated &lt;telefone&gt; children. An element holding no
    /// &lt;telefone&gt; gives an empty list.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Telefones
    {
        private List<CrediLinkCompleto_Telefone> _telefones = new List<CrediLinkCompleto_Telefone>();
        /// <summary>
        /// Todos os telefones retornados
        /// </summary>
        [XmlElement("telefone")]
        public List<CrediLinkCompleto_Telefone> Telefones
        {
            get { return _telefones; }
            set { _telefones = value; }
        }
    }

    /// <summary>
    /// One phone entry. Its own &lt;telefone&gt; child holds the number, which is one level below
    /// the &lt;telefone&gt; element that wraps the entry.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Telefone
    {
        /// <summary>
        /// Campo do Sequencial do Telefone na resposta
        /// </summary>
        [XmlElement("contador")]
        public int Contador
        {
            // An int, so an empty or non-numeric <contador> makes deserialization throw. A missing
            // element leaves 0.
            get; set;
        }

        /// <summary>
        /// Nome do telefone
        /// </summary>
        [XmlElement("nome")]
        public string Nome
        {
            get; set;
        }

        /// <summary>
        /// Número de telefone DDD + fone
        /// </summary>
        [XmlElement("telefone")]
        public string Telefone
        {
            get; set;
        }

        /// <summary>
        /// Endereço (rua) da pessoa
        /// </summary>
        [XmlElement("endereco")]
        public string Endereco
        {
            get; set;
        }

        /// <summary>
        /// Número da casa
        /// </summary>
        [XmlElement("numero")]
        public string Numero
        {
            get; set;
        }

        /// <summary>
        /// Complemento da casa
        /// </summary>
        [XmlElement("complemento")]
        public string Complemento
        {
            get; set;
        }

        /// <summary>
        /// Bairro do endereço
        /// </summary>
        [XmlElement("bairro")]
        public string Bairro
        {
            get; set;
        }

        /// <summary>
        /// CEP da residência
        /// </summary>
        [XmlElement("cep")]
        public string CEP
        {
            get; set;
        }

        /// <summary>
        /// Cidade da residência
        /// </summary>
        [XmlElement("cidade")]
        public string Cidade
        {
            get; set;
        }

        /// <summary>
        /// UF da Cidade da residência
        /// </summary>
        [XmlElement("uf")]
        public string UF
        {
            get; set;
        }

        /// <summary>
        /// CPF da pessoa do telefone
        /// </summary>
        [XmlElement("cpfcnpj")]
        public string CpfCnpj
        {
            get; set;
        }

        /// <summary>
        /// Sexo da pessoa
        /// </summary>
        [XmlElement("sexo")]
        public string Sexo
        {
            get; set;
        }

        /// <summary>
        /// nome da mãe constante na Receita Federal ( pode vir vazio em algumas consultas pois essa informação é da Receita Federal, certos clientes poderão estar com essa informação vazia )
        /// </summary>
        [XmlElement("mae")]
        public string Mae
        {
            get; set;
        }

        /// <summary>
        /// Data de nascimento. DD/MM/AAAA
        /// </summary>
        [XmlElement("nasc")]
        public string Nasc
        {
            // Kept as text in the DD/MM/AAAA order. It differs from Atualizacao, which uses
            // AAAA-MM-DD, so the two must not be parsed with one format.
            get; set;
        }

        /// <summary>
        /// Possui o Título de Eleitor
        /// </summary>
        [XmlElement("titulo_eleitor")]
        public string Titulo_Eleitor
        {
            get; set;
        }

        /// <summary>
        /// Indica se o número de telefone é válido nas plataformas de telecom e operadoras
        /// </summary>
        [XmlElement("statustelefone")]
        public string StatusTelefone
        {
            get; set;
        }

        /// <summary>
        /// AAAA-MM-DD no qual os dados do nome e endereço foram atualizados
        /// </summary>
        [XmlElement("atualizacao")]
        public string Atualizacao
        {
            get; set;
        }

        /// <summary>
        /// Tipo de telefone: FIXO, CELULAR
        /// </summary>
        [XmlElement("operadora")]
        public string Operadora
        {
            get; set;
        }

        /// <summary>
        /// Caso o número esteja bloqueado para consultas pelo proprietário, o retorno desse campo será "Sim" e os dados relativos a pessoa não serão retornados
        /// </summary>
        [XmlElement("procon")]
        public string Procon
        {
            // When this is "Sim", the personal fields of the entry can be blank. Compare it as
            // text, and do not treat the missing data as an error.
            get; set;
        }

        /// <summary>
        /// Emails associados a pessoa do telefone
        /// </summary>
        [XmlElement("emails")]
        public string Emails
        {
            // A single string, not a list. Several addresses, if present, stay inside this one
            // value.
            get; set;
        }

        /// <summary>
        /// Os números de telefones são tratados como Combo em muitos mercados e é retornado aqui caso a pessoa tenha também um número de aplicativos de mensagens (Whatsapp e Telegram)
        /// </summary>
        [XmlElement("whatsapp")]
        public string WhatsApp
        {
            get; set;
        }

        /// <summary>
        /// Estado civil da pessoa do telefone (ex.: Solteiro, Casado, Separado Judicialmente e etc.)
        /// </summary>
        [XmlElement("estadocivil")]
        public string EstadoCivil
        {
            get; set;
        }
    }

    /// <summary>
    /// Each &lt;emails&gt; child of &lt;consulta_emails_proprietario&gt; adds one string to the
    /// list.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Emails
    {
        private List<string> _emails = new List<string>();
        /// <summary>
        /// Vários emails associados ao cliente
        /// </summary>
        [XmlElement("emails")]
        public List<string> Emails
        {
            get { return _emails; }
            set { _emails = value; }
        }
    }

    /// <summary>
    /// Each &lt;sociedades&gt; child adds one CrediLinkCompleto_Sociedade. With none, the list
    /// stays empty.
    /// </summary>
    public class CrediLinkCompleto_DadosSociedade
    {
        private List<CrediLinkCompleto_Sociedade> _sociedade = new List<CrediLinkCompleto_Sociedade>();
        /// <summary>
        /// Todas as sociedades associadas ao CPF
        /// </summary>
        [XmlElement("sociedades")]
        public List<CrediLinkCompleto_Sociedade> Sociedade
        {
            get { return _sociedade; }
            set { _sociedade = value; }
        }
    }

    /// <summary>
    /// Maps &lt;empresa&gt;. Because it starts as an empty instance, a reply without that element
    /// still gives an object whose fields are all null.
    /// </summary>
    public class CrediLinkCompleto_Empresa
    {
        /// <summary>
        /// CNPJ da empresa do Cliente
        /// </summary>
        [XmlElement("cnpj")]
        public string CNPJ
        {
            get; set;
        }

        /// <summary>
        /// Data Inicio do vínculo da empresa
        /// </summary>
        [XmlElement("dt.inicio")]
        public string DataInicio
        {
            // The element name contains a dot, "dt.inicio". This is a legal XML name and must be
            // matched exactly.
            get; set;
        }

        /// <summary>
        /// Nome da Razão Social da Empresa
        /// </summary>
        [XmlElement("razaosocial")]
        public string RazaoSocial
        {
            get; set;
        }

        /// <summary>
        /// Endereço
        /// </summary>
        [XmlElement("endereco")]
        public string Endereco
        {
            get; set;
        }

        /// <summary>
        /// Complemento da Empresa
        /// </summary>
        [XmlElement("complemento")]
        public string Complemento
        {
            get; set;
        }

        /// <summary>
        /// Bairro da Empresa
        /// </summary>
        [XmlElement("bairro")]
        public string Bairro
        {
            get; set;
        }

        /// <summary>
        /// Cidade da Firma
        /// </summary>
        [XmlElement("cidade")]
        public string Cidade
        {
            get; set;
        }

        /// <summary>
        /// CEP da Empresa
        /// </summary>
        [XmlElement("cep")]
        public string CEP
        {
            get; set;
        }

        /// <summary>
        /// UF da cidade
        /// </summary>
        [XmlElement("uf")]
        public string UF
        {
            get; set;
        }

        /// <summary>
        /// Nome Fantasia da Empresa
        /// </summary>
        [XmlElement("nome_fantasia")]
        public string NomeFantasia
        {
            get; set;
        }

        /// <summary>
        /// Atividade da Empresa (estabelecida pela Receita Federal)
        /// </summary>
        [XmlElement("cnae")]
        public string CNAE
        {
            get; set;
        }

        /// <summary>
        /// Descrição da Atividade da Empresa (estabelecida pela Receita Federal)
        /// </summary>
        [XmlElement("desc_cnae")]
        public string CNAE_Descricao
        {
            get; set;
        }

        /// <summary>
        /// Status do CNPJ dentro da Receita Federal
        /// </summary>
        [XmlElement("situacao")]
        public string Situacao
        {
            get; set;
        }

        /// <summary>
        /// Tipo da Filial da Empresa
        /// </summary>
        [XmlElement("tipo_filial")]
        public string TipoFilial
        {
            get; set;
        }
    }

    /// <summary>
    /// Contador is an int, so an empty or non-numeric &lt;contador&gt; makes deserialization throw.
    /// All other fields are text.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Sociedade
    {
        /// <summary>
        /// Contagem de sociedades pra ver o número da sociedade no CPF em relação a sociedade
        /// </summary>
        [XmlElement("contador")]
        public int Contador
        {
            get; set;
        }

        /// <summary>
        /// Nome da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("empresasocio")]
        public string EmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// CNPJ da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("cnpjempresasocio")]
        public string CNPJEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// Telefone da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("teleempresasocio")]
        public string TelEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// Endereco da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("enderempresasocio")]
        public string EnderecoEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// Número da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("endernumempresasocio")]
        public string NumeroEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// Complemento da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("endercompempresasocio")]
        public string ComplementoEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// Bairro da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("enderbairroempresasocio")]
        public string BairroEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        ///  Cidade da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("endercidadeempresasocio")]
        public string CidadeEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// CEP da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("endercepempresasocio")]
        public string CEPEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// UF da empresa que ela está na sociedade
        /// </summary>
        [XmlElement("enderufempresasocio")]
        public string UFEmpresaSocio
        {
            get; set;
        }

        /// <summary>
        /// Cargo na empresa de acordo do CPF do cliente na sociedade 
        /// </summary>
        [XmlElement("cargosociedade")]
        public string CargoSociedade
        {
            get; set;
        }

        /// <summary>
        ///  Data de entrada do cliente na sociedade
        /// </summary>
        [XmlElement("entradasociedade")]
        public string EntradaSociedade
        {
            get; set;
        }

        /// <summary>
        /// Qual parte ele ocupa na parte da sociedade
        /// </summary>
        [XmlElement("participacaosociedade")]
        public string ParticipacaoSociedade
        {
            get; set;
        }

        /// <summary>
        ///  Data do vínculo do cliente na própria sociedade
        /// </summary>
        [XmlElement("datasociedade")]
        public string DataSociedade
        {
            get; set;
        }
    }

    /// <summary>
    /// One partner, read from each &lt;socios&gt; element under the root. Sequencial is an int and
    /// must hold numeric text, or deserialization throws.
    /// </summary>
    public class CrediLinkCompleto_Socio
    {
        /// <summary>
        /// Número sequencial do sócio retornado
        /// (ex. sequencial > 1)
        /// </summary>
        [XmlElement("sequencial")]
        public int Sequencial
        {
            get; set;
        }

        /// <summary>
        /// Nome do sócio da empresa que o CPF participa (empresa do campo empresa deste XML)
        /// </summary>
        [XmlElement("nomesocio")]
        public string NomeSocio
        {
            get; set;
        }

        /// <summary>
        /// Data de entrada do vínculo do sócio
        /// </summary>
        [XmlElement("dtiniciosocio")]
        public string DataInicio
        {
            get; set;
        }

        /// <summary>
        /// Endereço do sócio dentro da empresa
        /// </summary>
        [XmlElement("enderecosocio")]
        public string Endereco
        {
            get; set;
        }

        /// <summary>
        /// Número do endereço da empresa do sócio
        /// </summary>
        [XmlElement("numerosocio")]
        public string Numero
        {
            get; set;
        }

        /// <summary>
        /// Complemento do endereço da empresa do sócio
        /// </summary>
        [XmlElement("complementosocio")]
        public string Complemento
        {
            get; set;
        }

        /// <summary>
        /// Bairro da empresa do sócio
        /// </summary>
        [XmlElement("bairrosocio")]
        public string Bairro
        {
            get; set;
        }

        /// <summary>
        /// Cidade da empresa do sócio
        /// </summary>
        [XmlElement("cidadesocio")]
        public string Cidade
        {
            get; set;
        }

        /// <summary>
        /// Estado da Cidade da empresa do sócio
        /// </summary>
        [XmlElement("ufsocio")]
        public string UF
        {
            get; set;
        }

        /// <summary>
        /// CEP da empresa do sócio
        /// </summary>
        [XmlElement("cepsocio")]
        public string CEP
        {
            get; set;
        }

        /// <summary>
        /// CPF do sócio da empresa
        /// </summary>
        [XmlElement("cpfsocio")]
        public string CPFSocio
        {
            get; set;
        }

        /// <summary>
        /// Cargo do sócio na empresa
        /// </summary>
        [XmlElement("cargosociedade")]
        public string CargoSociedade
        {
            get; set;
        }

        /// <summary>
        /// Data de entrada do sócio na empresa
        /// </summary>
        [XmlElement("entradasociedade")]
        public string EntradaSociedade
        {
            get; set;
        }

        /// <summary>
        /// Porcenteral de participação do sócio nas cotas totais da sociedade
        /// </summary>
        [XmlElement("participacaosociedade")]
        public string ParticipacaoSociedade
        {
            get; set;
        }

        /// <summary>
        /// Data do vínculo dele na empresa
        /// </summary>
        [XmlElement("datasociedade")]
        public string DataSociedade
        {
            get; set;
        }
    }

    /// <summary>
    /// Each &lt;veiculo&gt; child adds one entry. With none, the list stays empty.
    /// </summary>
    public class CrediLinkCompleto_Veiculos
    {
        private List<CrediLinkCompleto_Veiculo> _veiculos = new List<CrediLinkCompleto_Veiculo>();
        /// <summary>
        /// Veículos associados ao CPF do cliente 
        /// </summary>
        [XmlElement("veiculo")]
        public List<CrediLinkCompleto_Veiculo> Veiculos
        {
            get { return _veiculos; }
            set { _veiculos = value; }
        }
    }

    /// <summary>
    /// Contador must be numeric text, or deserialization throws. The address fields can describe an
    /// older registration rather than the client's current home.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Veiculo
    {
        /// <summary>
        /// Contador dos Veículos retornados na consulta
        /// </summary>
        [XmlElement("contador")]
        public int Contador
        {
            get; set;
        }

        /// <summary>
        /// Nome do Dono do Veículo atribuído
        /// </summary>
        [XmlElement("nome")]
        public string Nome
        {
            get; set;
        }

        /// <summary>
        /// CPF/CNPJ do Dono do veículo atribuído
        /// </summary>
        [XmlElement("cpfcnpj")]
        public string CpfCnpj
        {
            get; set;
        }

        /// <summary>
        /// Placa do veículo
        /// </summary>
        [XmlElement("placa")]
        public string Placa
        {
            get; set;
        }

        /// <summary>
        /// Chassi do veículo
        /// </summary>
        [XmlElement("chassi")]
        public string Chassi
        {
            get; set;
        }

        /// <summary>
        /// Renavam do veículo
        /// </summary>
        [XmlElement("renavam")]
        public string Renavam
        {
            get; set;
        }

        /// <summary>
        /// Tipo de combustível que o veículo tem capacidade de utilizar
        /// </summary>
        [XmlElement("combustivel")]
        public string Combustivel
        {
            get; set;
        }

        /// <summary>
        /// Ano/modelo do Veículo
        /// </summary>
        [XmlElement("anomodelo")]
        public string AnoModelo
        {
            get; set;
        }

        /// <summary>
        /// Endereço do Laçamento de dono do Veículo, é importante reforçar que em muitas consultas esse dado não é fiel ao domicilio atual do cliente, em variadas situações os dados são registros antigos
        /// </summary>
        [XmlElement("endereco")]
        public string Endereco
        {
            get; set;
        }

        /// <summary>
        /// Número da residência com vínculo do veículo
        /// </summary>
        [XmlElement("numero")]
        public string Numero
        {
            get; set;
        }

        /// <summary>
        /// Complemento da residência
        /// </summary>
        [XmlElement("complemento")]
        public string Complemento
        {
            get; set;
        }

        /// <summary>
        /// Bairro da Residência
        /// </summary>
        [XmlElement("bairro")]
        public string Bairro
        {
            get; set;
        }

        /// <summary>
        /// Cidade da Residência
        /// </summary>
        [XmlElement("cidade")]
        public string Cidade
        {
            get; set;
        }

        /// <summary>
        /// UF da Cidade mencionada da Residência
        /// </summary>
        [XmlElement("uf")]
        public string UF
        {
            get; set;
        }

        /// <summary>
        /// Marca/Modelo do Veículo
        /// </summary>
        [XmlElement("marcamodelo")]
        public string MarcaModelo
        {
            get; set;
        }

        /// <summary>
        /// Data do Vínculo do CPF em relação ao veículo
        /// </summary>
        [XmlElement("datainclusao")]
        public string DataInclusao
        {
            get; set;
        }

        /// <summary>
        /// Data do vencimento do licenciamento
        /// </summary>
        [XmlElement("datalicenca")]
        public string DataLicenca
        {
            get; set;
        }

        /// <summary>
        /// Ano da renovação atual do licenciamento
        /// </summary>
        [XmlElement("anobase")]
        public string AnoBase
        {
            get; set;
        }
    }

    /// <summary>
    /// Each &lt;registro&gt; child adds one death record. An empty list means no record was
    /// returned.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Obito
    {
        private List<CrediLinkCompleto_Obito_Registro> _registro = new List<CrediLinkCompleto_Obito_Registro>();
        /// <summary>
        /// Retorno de processos de Óbito de um determinado CPF do último ano do cartório central de SP
        /// </summary>
        [XmlElement("registro")]
        public List<CrediLinkCompleto_Obito_Registro> Registro
        {
            get { return _registro; }
            set { _registro = value; }
        }
    }

    /// <summary>
    /// Contador must be numeric text. Every other field, including the dates and CEP, is unparsed
    /// text.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Obito_Registro
    {
        /// <summary>
        /// Número Sequencial do Registro dentro das informações da consulta
        /// </summary>
        [XmlElement("contador")]
        public int Contador
        {
            get; set;
        }

        /// <summary>
        /// CPF do Falecido
        /// </summary>
        [XmlElement("nu_cpf")]
        public string CPF
        {
            get; set;
        }

        /// <summary>
        /// Livro do Cartório (sistema interno)
        /// </summary>
        [XmlElement("livro")]
        public string Livro
        {
            get; set;
        }

        /// <summary>
        /// Página interna do livro do registro no cartório
        /// </summary>
        [XmlElement("folha")]
        public string Folha
        {
            get; set;
        }

        /// <summary>
        /// Página interna do Termo do registro no cartório
        /// </summary>
        [XmlElement("termo")]
        public string Termo
        {
            get; set;
        }

        /// <summary>
        /// Data de lavração dentro do cartório
        /// </summary>
        [XmlElement("dt_lavrat")]
        public string Dt_Lavrat
        {
            get; set;
        }

        /// <summary>
        /// Nome do cliente falecido
        /// </summary>
        [XmlElement("nomefalecido")]
        public string NomeFalecido
        {
            get; set;
        }

        /// <summary>
        /// Nome da mãe do cliente falecido
        /// </summary>
        [XmlElement("nm_mae_falecido")]
        public string NomeMaeFalecido
        {
            get; set;
        }

        /// <summary>
        /// Data de Nascimento da pessoa falecida
        /// </summary>
        [XmlElement("dt_nasc")]
        public string DataNascimento
        {
            get; set;
        }

        /// <summary>
        /// Data do óbito
        /// </summary>
        [XmlElement("dt_obito")]
        public string DataObito
        {
            get; set;
        }

        /// <summary>
        /// ID do cartório de registro do óbito
        /// </summary>
        [XmlElement("id_cartorio")]
        public string IDCartorio
        {
            get; set;
        }

        /// <summary>
        /// Nome do cartório de registro do óbito
        /// </summary>
        [XmlElement("nm_cartorio")]
        public string NomeCartorio
        {
            get; set;
        }

        /// <summary>
        /// Endereço do cartório de registro do óbito
        /// </summary>
        [XmlElement("endereco_cartorio")]
        public string EnderecoCartorio
        {
            get; set;
        }

        /// <summary>
        /// Cidade do cartório de Registro
        /// </summary>
        [XmlElement("cidade")]
        public string Cidade
        {
            get; set;
        }

        /// <summary>
        /// CEP do cartorio de Registro do óbito
        /// </summary>
        [XmlElement("nu_cep")]
        public string CEP
        {
            get; set;
        }

        /// <summary>
        /// UF da cidade do cartório
        /// </summary>
        [XmlElement("uf")]
        public string UF
        {
            get; set;
        }
    }

    /// <summary>
    /// A single object rather than a list, so only one employment block is read. Contador must be
    /// numeric text, or deserialization throws.
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_Trabalho
    {
        /// <summary>
        /// Contador interno da consulta
        /// </summary>
        [XmlElement("contador")]
        public int Contador
        {
            get; set;
        }

        /// <summary>
        /// Número do Pis do Cliente
        /// </summary>
        [XmlElement("pis")]
        public string PIS
        {
            get; set;
        }

        /// <summary>
        /// CTPS do Cliente e localização de registro no Ministério da Economia
        /// </summary>
        [XmlElement("ctps")]
        public string CTPS
        {
            get; set;
        }

        /// <summary>
        /// De acordo com o que o cliente informou no vínculo de emprego, o sistema do Governo não faz a validação desse dado.  É somente o que o cliente informou como atual grau de instrução caso tenha conseguido atualizar em algum momento
        /// </summary>
        [XmlElement("grauinstrucao")]
        public string GrauInstrucao
        {
            get; set;
        }

        /// <summary>
        /// Data de admissão do cliente na empresa
        /// </summary>
        [XmlElement("dataadmissao")]
        public string DataAdmissao
        {
            get; set;
        }

        /// <summary>
        /// Remuneração estimada o Emprego que o cliente está no momento 
        /// </summary>
        [XmlElement("rendaestimada")]
        public string RendaEstimada
        {
            // Kept as text. Parse it with an explicit culture, since the decimal separator is not
            // fixed here.
            get; set;
        }

        /// <summary>
        /// Atividade registrada no atual vínculo empregatício do cliente (Não é a atividade da empresa em geral)
        /// </summary>
        [XmlElement("cnae")]
        public string CNAE
        {
            get; set;
        }

        /// <summary>
        /// Ocupação no vinculo atual do cliente (Não é a Receita federal do CNPJ geral)
        /// </summary>
        [XmlElement("cbo")]
        public string CBO
        {
            get; set;
        }

        /// <summary>
        /// Descrição da Ocupação no vinculo atual do cliente (Não é a Receita federal do CNPJ geral)
        /// </summary>
        [XmlElement("descricaocbo")]
        public string DescricaoCBO
        {
            get; set;
        }
    }

    /// <summary>
    /// Retorna a renda com o cliente como Pessoa Física.
    /// Não é nossa recomendação focar seu credito como essa informação pois a renda do cliente geralmente não está atualizada pela Prodest/IPREV,
    /// pode estar com renda estimada e também divergentes dos próprios tipos de vínculos identificados. 
    /// 
    /// Exemplo: Cliente Creditado como Proprietário de Empresa de Ensino, mas com vínculo atual como Autonomo (Transporte / Apoio)
    /// 
    /// </summary>
    [Serializable]
    public class CrediLinkCompleto_RendaPF
    {
        /// <summary>
        /// Número da Sequencia
        /// </summary>
        [XmlElement("sequencial")]
        public int Sequencial
        {
            // An int, so an empty or non-numeric <sequencial> makes deserialization throw.
            get; set;
        }

        /// <summary>
        /// Renda Atual
        /// </summary>
        [XmlElement("valorrenda")]
        public string ValorRenda
        {
            // Kept as text. Convert it to a number with an explicit culture.
            get; set;
        }

        /// <summary>
        /// ID da empresa pagadora
        /// </summary>
        [XmlElement("empresapagadora")]
        public string EmpresaPagadora
        {
            get; set;
        }
    }
}
