using System;
using System.Collections.Generic;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// This is one loan operation read from an imported file. IDArquivo plus NumeroLinha locate the
    /// source line. DadosCliente and Parcelas are not initialized here and stay null until they are
    /// assigned.
    /// </summary>
    public class AquisicaoOperacao
    {
        /// <summary>
        /// C_IDARQUIVO
        /// ID do arquivo gerado na tabela PROC_ARQUIVO.
        /// </summary>
        /// <value></value>
        public int IDArquivo { get; set; }

        /// <summary>
        /// C_LINHA
        /// </summary>
        /// <value></value>
        public int NumeroLinha { get; set; }

        /// <summary>
        /// C_STATUSPROC
        /// 1 - Não captado.
        /// 2 - Captado com sucesso.
        /// 3 - Erro de captura.
        /// 4 - Aguardando Captura.
        /// 5 - Captura em processamento.
        /// 6 - Captura cancelada pelo usuario
        /// </summary>
        /// <value></value>
        public TiposBack.StatusProcessamento StatusProcessamento { get; set; }

        /// <summary>
        /// Dados do cliente da operação.
        /// </summary>
        /// <value></value>
        public AquisicaoDadosCliente DadosCliente { get; set; }

        /// <summary>
        /// Número de identificação da operação.
        /// </summary>
        public string NumeroOperacao { get; set; }

        /// <summary>
        /// Data base da operação.
        /// </summary>
        /// <value></value>
        public DateTime DataBase { get; set; }

        /// <summary>
        /// Taxa de juros da operação.
        /// </summary>
        /// <value></value>
        public double TaxaCL { get; set; }

        /// <summary>
        /// Quantidade de parcelas da operação.
        /// </summary>
        /// <value></value>
        public int Prazo { get; set; }

        /// <summary>
        /// Data do primeiro vencimento.
        /// </summary>
        /// <value></value>
        public DateTime Data1Vcto { get; set; }

        /// <summary>
        /// Valor da operação líquido de descontos e pagamentos.
        /// </summary>
        /// <value></value>
        public double ValorFinanciado { get; set; }

        /// <summary>
        /// Valor a ser pago à loja(=Valor Financiado - Saldo do Cartão).
        /// </summary>
        /// <value></value>
        public double ValorLiquidoCliente { get; set; }

        /// <summary>
        /// Valor do IOF da operação.
        /// </summary>
        /// <value></value>
        public double ValorIOF { get; set; }

        /// <summary>
        /// Valor da tarifa de cadastro.
        /// </summary>
        /// <value></value>
        public double ValorTC { get; set; }

        /// <summary>
        /// Valor da parcela da operação.
        /// </summary>
        /// <value></value>
        public double ValorParcela { get; set; }

        /// <summary>
        /// Código do produto na loja.
        /// </summary>
        /// <value></value>
        public int CodigoProduto { get; set; }

        /// <summary>
        /// Código da Loja.
        /// </summary>
        /// <value></value>
        public int CodigoLoja { get; set; }

        /// <summary>
        /// Código do empregador.
        /// </summary>
        /// <value></value>
        public int CodigoEmpregador { get; set; }

        /// <summary>
        /// Código do empregador externo.
        /// </summary>
        /// <value></value>
        public string CodigoEmpregadorExterno { get; set; }

        /// <summary>
        /// Código do Órgão.
        /// </summary>
        /// <value></value>
        public int CodigoOrgao { get; set; }

        /// <summary>
        /// Código do orgão externo.
        /// </summary>
        /// <value></value>
        public string CodigoOrgaoExterno { get; set; }

        /// <summary>
        /// Observação.
        /// </summary>
        /// <value></value>
        public string Observacao { get; set; }

        /// <summary>
        /// Número da Autorização.
        /// </summary>
        /// <value></value>
        public string NumeroAutorizacao { get; set; }

        /// <summary>
        /// Número do compromisso da operação.
        /// </summary>
        /// <value></value>
        public string NumeroCompromisso { get; set; }

        /// <summary>
        /// Código do usuário que gerou a simulação.
        /// </summary>
        public string CodigoUsuarioExterno { get; set; }

        /// <summary>
        /// Nome do Corban.
        /// </summary>
        public string CorbanNome { get; set; }
        /// <summary>
        /// ID do sistema externo logo após o envio da operação.
        /// </summary>
        public string IDExterno { get; set; }

        /// <summary>
        /// Lsita de parcelas da consignação
        /// </summary>
        public List<AquisicaoParcelas> Parcelas { get; set; }

        /// <summary>
        /// tipo de proposta informado no webcred
        /// </summary>
        public TiposBack.TipoProposta TipoProposta { get; set; }

        /// <summary>
        /// Código da modalidade da operação.
        /// </summary>
        public int CodigoModalidade { get; set; }

        /// <summary>
        /// This has no initializer, so it is null unless the importer sets it.
        /// </summary>
        public string NumeroCartao { get; set; }
    }

    /// <summary>
    /// This is one instalment of an AquisicaoOperacao. NumeroLinha records the file line it came
    /// from, which can differ from the operation's own line.
    /// </summary>
    public class AquisicaoParcelas
    {
        /// <summary>
        /// Número da parcela
        /// </summary>
        public int NumeroParcela { get; set; }

        /// <summary>
        /// Data de vencimento da parcela
        /// </summary>
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// Valor da parcela
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        /// Saldo em aberto da parcela
        /// </summary>
        public double SaldoParcela { get; set; }

        public int NumeroLinha { get; set; }
    }

    /// <summary>
    /// The two dates here are non-nullable DateTime, so a missing value shows up as
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class AquisicaoDadosCliente
    {
        /// <summary>
        /// CPF ou CNPJ do cliente.
        /// </summary>
        public string CPF { get; set; }

        /// <summary>
        /// Matrícula do cliente.
        /// </summary>
        public string Matricula { get; set; }

        /// <summary>
        /// Nome do cliente
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Data de Nascimento do cliente.
        /// </summary>
        public DateTime DataDeNascimento { get; set; }

        /// <summary>
        /// RG do cliente.
        /// </summary>
        public string RG { get; set; }

        /// <summary>
        /// Data Emissão do RG do cliente.
        /// </summary>
        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Orgao emissor do RG do cliente.
        /// </summary>
        public string OrgaoEmissor { get; set; }

        /// <summary>
        /// UF do orgão emissor do RG do cliente.
        /// </summary>
        public string UFRG { get; set; }

        /// <summary>
        /// Naturalidade do cliente.
        /// </summary>
        public string Naturalidade { get; set; }

        /// <summary>
        /// Sigla da UF da natural do cliente.
        /// </summary>
        public string NaturalidadeUF { get; set; }

        /// <summary>
        /// Sexo do cliente.
        /// </summary>
        public TiposBack.Sexo Sexo { get; set; }

        /// <summary>
        /// Estado Civil do cliente.
        /// </summary>
        public TiposBack.EstadoCivil EstadoCivil { get; set; }

        /// <summary>
        /// Nome da mãe do cliente.
        /// </summary>
        public string NomeMae { get; set; }

        /// <summary>
        /// Renda do cliente
        /// </summary>
        public double Renda { get; set; }

        /// <summary>
        /// Código do banco do cliente.
        /// </summary>
        public string Banco { get; set; }

        /// <summary>
        /// Código da agência do banco do cliente.
        /// </summary>
        public string Agencia { get; set; }

        /// <summary>
        /// Conta do cliente.
        /// </summary>
        public string Conta { get; set; }

        /// <summary>
        /// Dígito da Conta do cliente.
        /// </summary>
        public string DVConta { get; set; }

        /// <summary>
        /// e-mail do cliente
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// This is null until it is assigned, because no default instance is created.
        /// </summary>
        public Endereco Endereco { get; set; }
    }

    /// <summary>
    /// The list constructor copies the references from pList into a new list. Adding to or removing
    /// from one list afterwards does not affect the other, but the elements are shared. A null
    /// pList throws ArgumentNullException.
    /// </summary>
    public class AquisicaoOperacoes : List<AquisicaoOperacao>
    {
        #region Construtores
        public AquisicaoOperacoes() { }
        public AquisicaoOperacoes(List<AquisicaoOperacao> pList) : base(pList) { }
        #endregion
    }

    #region Arquivo

    public class Arquivo
    {
        /// <summary>
        /// This is computed on every read. For example, IdArquivo 42 and NomeArquivo "remessa.txt"
        /// give "42 - remessa.txt". A null NomeArquivo gives "42 - ".
        /// </summary>
        public string IdENomeArquivo { get { return (Convert.ToString(IdArquivo) + " - " + NomeArquivo); } }

        public int IdArquivo { get; set; }

        public TiposBack.TipoArquivo TipoArquivo { get; set; }

        public TiposBack.StatusProcessamento StatusArquivo { get; set; }

        public DateTime DataCaptura { get; set; }

        public string UsuarioCaptura { get; set; }

        public int CodigoPromotora { get; set; }

        public string NomeArquivo { get; set; }

        /// <summary>
        /// This starts as an empty list so a new Arquivo can take lines straight away. The setter
        /// accepts null, however, so after an assignment the getter can return null.
        /// </summary>
        private LinhasArquivo _linhasArquivo = new LinhasArquivo();
        public LinhasArquivo LinhasArquivo
        {
            get { return _linhasArquivo; }
            set { _linhasArquivo = value; }
        }

        public DateTime DataEHoraInicio { get; set; }

        public DateTime DataEHoraFim { get; set; }

        public string Mensagem { get; set; }

        /// <summary>
        /// ChaveExterna do gateway financeiro.
        /// </summary>
        public string ChaveExterna1 { get; set; }
        /// <summary>
        /// ChaveExterna do gateway financeiro.
        /// </summary>
        public string ChaveExterna2 { get; set; }
        /// <summary>
        /// ChaveExterna do gateway financeiro.
        /// </summary>
        public string ChaveExterna3 { get; set; }
        /// <summary>
        /// ChaveExterna do gateway financeiro.
        /// </summary>
        public string ChaveExterna4 { get; set; }

    }

    public class Arquivos : List<Arquivo>
    {
        #region Construtores
        public Arquivos() { }
        public Arquivos(List<Arquivo> pList) : base(pList) { }
        #endregion
    }

    public class LinhaArquivo
    {
        public int NrLinha { get; set; }

        public string Conteudo { get; set; }

        public TiposBack.StatusProcessamento StatusProcessamento { get; set; }

        public string Mensagem { get; set; }

    }

    public class LinhasArquivo : List<LinhaArquivo>
    {
        #region Construtores
        public LinhasArquivo() { }
        public LinhasArquivo(List<LinhaArquivo> pList) : base(pList) { }
        #endregion
    }

    #endregion

    #region Bancos

    /// <summary>
    /// Armazena dados do banco cadastrado no sistema.
    /// </summary>
    [Serializable()]
    public class Banco
    {
        public int CodigoBanco { get; set; }

        /// <summary>
        /// Número do banco.
        /// </summary>
        public string NumeroBanco { get; set; }

        public string NomeBanco { get; set; }

        /// <summary>
        /// CNPJ do banco.
        /// </summary>
        public string CNPJ { get; set; }

        public string NumeroAgencia { get; set; }

        public string NumeroConta { get; set; }

        public string DVConta { get; set; }

        /// <summary>
        /// Descrição do banco para popular o combo box na tela.
        /// </summary>
        /// <value></value>
        public string DescricaoComboBox
        {
            get
            {
                // String.Format writes null arguments as empty text. NumeroBanco "1" with
                // NomeBanco "Nome" gives "1 - Nome", and a null NumeroBanco gives " - Nome".
                return String.Format("{0} - {1}", NumeroBanco, NomeBanco);
            }
        }
    }

    [Serializable()]
    public class Bancos : System.Collections.Generic.List<Banco>
    {
        #region Construtores
        public Bancos() { }
        public Bancos(System.Collections.Generic.List<Banco> pList) : base(pList) { }
        #endregion
    }
    #endregion

    #region CEP
    /// <summary>
    /// Armazena os dados do CEP.
    /// </summary>
    public class CEP
    {
        /// <summary>
        /// These are plain backing fields with no validation, so any string, including null, is
        /// stored as given. This class is not marked Serializable, unlike its neighbours.
        /// </summary>
        private string _cep;
        private string _logradouro;
        private string _cidade;
        private string _bairro;
        private string _uf;
        private string _tipoLog;
        private string _preposicao;
        private string _codigoIbgeMunicipio;

        /// <summary>
        /// Número do CEP.
        /// </summary>
        public string NumeroCEP
        {
            get { return _cep; }
            set { _cep = value; }
        }

        /// <summary>
        /// Logradouro do CEP.
        /// </summary>
        public string Logradouro
        {
            get { return _logradouro; }
            set { _logradouro = value; }
        }

        /// <summary>
        /// Cidade do CEP.
        /// </summary>
        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; }
        }

        /// <summary>
        /// Bairro do CEP.
        /// </summary>
        public string Bairro
        {
            get { return _bairro; }
            set { _bairro = value; }
        }

        /// <summary>
        /// UF do CEP.
        /// </summary>
        public string UF
        {
            get { return _uf; }
            set { _uf = value; }
        }

        /// <summary>
        /// Tipo do logradouro.
        /// </summary>
        public string TipoLogradouro
        {
            get { return _tipoLog; }
            set { _tipoLog = value; }
        }

        /// <summary>
        /// Preposição aput(alocação ao Lugar de destino).
        /// </summary>
        public string Preposicao
        {
            get { return _preposicao; }
            set { _preposicao = value; }
        }

        /// <summary>
        /// Codígo da cidade do CEP cadastrado no banco.
        /// </summary>
        public string CodigoIBGEMunicipio
        {
            get { return _codigoIbgeMunicipio; }
            set { _codigoIbgeMunicipio = value; }
        }
    }
    #endregion

    #region Cessão
    /// <summary>
    /// Armazena as informações do Lote de cessões na tabela CESOES
    /// </summary>
    [Serializable()]
    public class Cessao
    {
        /// <summary>
        /// Número sequencial de identificação da cessão no CNAB
        /// </summary>
        public string NumeroCessao { get; set; }

        /// <summary>
        /// Chave única de Cadastro do Fundo
        /// </summary>
        public int CodigoFIDC { get; set; }

        /// <summary>
        /// Nome da cessão
        /// </summary>
        public string NomeCessao { get; set; }

        /// <summary>
        /// Data de Cessão 
        /// </summary>
        public DateTime DataCessao { get; set; }

        /// <summary>
        /// Valor Total da Cessão
        /// </summary>
        public double ValorCessao { get; set; }

        /// <summary>
        /// Taxa da Operação de Cessão
        /// </summary>
        public double TaxaCessao { get; set; }

        /// <summary>
        /// Tipo da Operação ( Compra Total, Participada, Recompra)
        /// </summary>
        public TiposBack.TipoCessao TipoDeCessao { get; set; }

        /// <summary>
        /// Cessões por Operação ou Parcela
        /// </summary>
        public TiposBack.TipoLancamentoCessao TipoLancamentoCessao { get; set; }
        /// <summary>
        /// Definição do sistema que gerou o lote de Cessões
        /// </summary>
        public TiposBack.TipoSistemaExternoCessao SistemaExternoCessao { get; set; }
        /// <summary>
        /// Layout do arquivo de captura para buscar o número da Operação e/ou número do Contrato
        /// </summary>
        public TiposBack.TipoLayoutCapturaAquisicao LayoutCapturaAquisicao { get; set; }
        /// <summary>
        /// Chave de modalidade para gerar uma solicitação
        /// </summary>
        public int CodigoModalidade { get; set; }
        /// <summary>
        /// Chave de produto para gerar uma solicitação
        /// </summary>
        public int CodigoProduto { get; set; }
        /// <summary>
        /// Chave de promotora para gerar uma solicitação - VARCHAR(10)
        /// </summary>
        public string CodigoPromotora { get; set; }
        /// <summary>
        /// Chave de empregador para gerar uma solicitação
        /// </summary>
        public int CodigoEmpregador { get; set; }
        /// <summary>
        /// Chave de loja para gerar uma solicitação - VARCHAR(10)
        /// </summary>
        public string CodigoLoja { get; set; }
        /// <summary>
        /// Chave de orgão para gerar uma solicitação - VARCHAR(10)
        /// </summary>
        public string CodigoOrgao { get; set; }


    }

    [Serializable()]
    public class Cessoes : List<Cessao>
    {
        #region Construtores
        public Cessoes() { }
        public Cessoes(List<Cessao> pList) : base(pList) { }
        #endregion
    }

    /// <summary>
    /// Armazena as informações de Operação na tabela CESOPERACAO
    /// </summary>
    [Serializable()]
    public class CessaoOperacao
    {
        /// <summary>
        /// Número sequencial de identificação da cessão no CNAB
        /// </summary>
        public string NumeroCessao { get; set; }

        /// <summary>
        /// Número da Operação enviada no arquivo de captura / aquisição ( redundância do cadastro)
        /// </summary>
        public string NumeroContrato { get; set; }
        /// <summary>
        /// Número sequencial da operação ( default 0 )
        /// </summary>
        public int Sequencial { get; set; }
        /// <summary>
        /// Data da Cessão ( Igual ao cedido ou ao pai - Cessão )
        /// </summary>
        public DateTime DataCessao { get; set; }
        /// <summary>
        /// Data de Recompra
        /// </summary>
        public DateTime DataRecompra { get; set; }
        /// <summary>
        /// Valor Total da Cessão ( Use cálculos baseado nas tabelas de desconto [ DESCONTO, DESCONTOITEM ] ou manual com base no DataRecompra )
        /// </summary>
        public double ValorCedido { get; set; }
        /// <summary>
        /// Quantidade de Parcelas sendo cedida
        /// </summary>
        public int QtdParcelasCedidas { get; set; }
        /// <summary>
        /// Código do novo Fidc ao qual a Operação/Parcela será alocada
        /// </summary>
        public int? CodigoFidc { get; set; }
    }

    [Serializable()]
    public class CessaoOperacoes : List<CessaoOperacao>
    {
        #region Construtores
        public CessaoOperacoes() { }
        public CessaoOperacoes(List<CessaoOperacao> pList) : base(pList) { }
        #endregion
    }


    /// <summary>
    /// Armazena as informações de Parcela na tabela CESOPARCELA
    /// </summary>
    [Serializable()]
    public class CessaoParcela
    {
        /// <summary>
        /// Número da Linha que originou a Operação
        /// </summary>
        public int NumeroLinha { get; set; }

        /// <summary>
        /// Número sequencial de identificação da cessão no CNAB
        /// </summary>
        public string NumeroCessao { get; set; }

        /// <summary>
        /// Número da Operação enviada no arquivo de captura / aquisição ( redundância do cadastro?)
        /// </summary>
        public string NumeroContrato { get; set; }
        /// <summary>
        /// Número da operação no sistema Consignado
        /// </summary>
        public string NumeroOperacaoConsignada { get; set; }
        /// <summary>
        /// Sequencial do parcela - Número único que será definido na captura para 
        /// suportar um mesmo NumeroOperacao, NumeroContrato e NumeroParcela
        /// </summary>
        public int Sequencial { get; set; }

        /// <summary>
        /// Número da Parcela sendo cedida
        /// </summary>
        public int NumeroParcela { get; set; }

        /// <summary>
        /// Data da Cessão ( Igual ao cedido ou ao pai - Cessão )
        /// </summary>
        public DateTime DataCessao { get; set; }

        /// <summary>
        /// Data de Recompra para cálculos pelo DataBase
        /// </summary>
        public DateTime DataRecompra { get; set; }

        /// <summary>
        /// Vencimento Original da Parcela 
        /// </summary>
        public DateTime DataVencimentoParcela { get; set; }

        /// <summary>
        /// Valor Original da Parcela
        /// </summary>
        public double ValorParcela { get; set; }

        /// <summary>
        /// Valor Total da Parcela cedida ( Se valorParcela nulo ele soma todas )
        /// </summary>
        public double ValorCedido { get; set; }
    }

    [Serializable()]
    public class CessaoParcelas : List<CessaoParcela>
    {
        #region Construtores
        public CessaoParcelas() { }
        public CessaoParcelas(List<CessaoParcela> pList) : base(pList) { }
        #endregion
    }

    #endregion

    #region Cliente
    /// <summary>
    /// Armazena as informações sobre o Cliente participante da simulação
    /// </summary>
    [Serializable()]
    public class Cliente
    {
        /// <summary>
        /// These are created lazily by the getters below, so DadosCliente and DadosBancarios never
        /// return null. Setting either one to null just makes the next read create a fresh, empty
        /// instance.
        /// </summary>
        private DadosPessoais _dadosCliente;
        private ClienteDadosBancarios _dadosBancarios;
        /// <summary>
        /// Armazena as informções do Cliente
        /// </summary>
        public DadosPessoais DadosCliente
        {
            get
            {
                // Reading the property is enough to create and keep an empty DadosPessoais, so a
                // serializer or a copy that reads it will always see an object.
                if (_dadosCliente == null)
                    _dadosCliente = new DadosPessoais();
                return _dadosCliente;
            }
            set { _dadosCliente = value; }
        }

        /// <summary>
        /// Armazena os dados bancários para liberação do pagamento
        /// </summary>
        public ClienteDadosBancarios DadosBancarios
        {
            get
            {
                if (_dadosBancarios == null)
                {
                    _dadosBancarios = new ClienteDadosBancarios();
                }
                return _dadosBancarios;
            }
            set { _dadosBancarios = value; }
        }

        /// <summary>
        /// Armazena as informações de Nome, CPF / CNPJ, Data de Nascimento,Matricula
        /// e Telefone para contato com o cliente
        /// </summary>
        [Serializable()]
        public class DadosPessoais
        {
            /// <summary>
            /// Nome do Cliente Participante
            /// </summary>
            public string NomeCliente { get; set; }

            /// <summary>
            /// Tipo de Pessoa
            /// </summary>
            public TiposBack.TipoPessoa TipoPessoa { get; set; }

            /// <summary>
            /// Cpf ou CNPJ do Cliente Participante
            /// </summary>
            public string CPF { get; set; }

            /// <summary>
            /// Data de nascimento do cliente.
            /// </summary>
            public DateTime DataNascimento { get; set; }

            /// <summary>
            /// Número da Matricula do Cliente Participante (orgão)
            /// </summary>
            public string Matricula { get; set; }

            /// <summary>
            /// DDD Telefone ( Maior que 60 DIAS = JJ, Único = UU, Celular = CEL, Fixo INT-FIXO-2010... )
            /// </summary>
            public string DDD { get; set; }

            /// <summary>
            /// Número de telefone CELULAR ( APENAS CELULARES )
            /// </summary>
            public string TelefoneCelular { get; set; }

            /// <summary>
            /// Código do e-mail do cliente.
            /// </summary>
            public string Email { get; set; }
        }

        /// <summary>
        /// Armazena as informações de Tipo Conta, Código do Banco, Agência, Conta e Digito
        /// no caso de cliente pessoa física. Caso seja pessoa jurídica SOMENTE os dados de
        /// banco, agência e conta corrente e propaga as informações na tabela empregador clienteconta
        /// </summary>
        [Serializable()]
        public class ClienteDadosBancarios
        {

            /// <summary>
            /// Descrição Tipo de Conta Corrente
            /// </summary>
            public TiposBack.TipoConta TipoConta { get; set; }

            /// <summary>
            /// Código do banco na interbancária
            /// </summary>
            public string CodigoBanco { get; set; }

            /// <summary>
            /// Código da agência
            /// </summary>
            public string Agencia { get; set; }

            /// <summary>
            /// Número da Conta do cliente
            /// </summary>
            public string Conta { get; set; }

            /// <summary>
            /// Número do dígito da conta os cliente
            /// </summary>
            public string ContaDV { get; set; }

           
        }
    }
    #endregion

    #region ConsultaFonte
    /// <summary>
    /// Chave1 to Chave3 are generic keys. Their comments give Chave1 as the client's CPF/CNPJ and
    /// Chave2 as the UF; Chave3 has no stated meaning.
    /// </summary>
    public class ConsultaFonte
    {
        private int _id;

        private int _codigoPromotora;

        private int _codigoLoja;

        private DateTime _dataConsulta;

        private string _usuario;

        private TiposBack.TipoConsultaFonte _tipoConsultaFonte;

        private TiposBack.MetodoConsultaFonte _metodoConsultaFonte;

        private string _chave1;

        private string _chave2;

        private string _chave3;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Código da Promotora.
        /// </summary>
        public int CodigoPromotora
        {
            get { return _codigoPromotora; }
            set { _codigoPromotora = value; }
        }

        /// <summary>
        /// Código da Loja
        /// </summary>
        public int CodigoLoja
        {
            get { return _codigoLoja; }
            set { _codigoLoja = value; }
        }

        /// <summary>
        /// Data da Consulta
        /// </summary>
        public DateTime DataConsulta
        {
            get { return _dataConsulta; }
            set { _dataConsulta = value; }
        }

        /// <summary>
        /// Usuário que efetuou a consulta
        /// </summary>
        public string Usuario
        {
            get { return _usuario; }
            set { _usuario = value; }
        }

        /// <summary>
        /// Tipo da Consulta Fonte
        /// </summary>
        public TiposBack.TipoConsultaFonte TipoConsultaFonte
        {
            get { return _tipoConsultaFonte; }
            set { _tipoConsultaFonte = value; }
        }

        /// <summary>
        /// Método da Consulta Fonte
        /// </summary>
        public TiposBack.MetodoConsultaFonte MetodoConsultaFonte
        {
            get { return _metodoConsultaFonte; }
            set { _metodoConsultaFonte = value; }
        }

        /// <summary>
        /// CPF / CNPJ do cliente.
        /// </summary>
        public string Chave1
        {
            get { return _chave1; }
            set { _chave1 = value; }
        }

        /// <summary>
        /// UF
        /// </summary>
        public string Chave2
        {
            get { return _chave2; }
            set { _chave2 = value; }
        }

        /// <summary>
        /// Chave3
        /// </summary>
        public string Chave3
        {
            get { return _chave3; }
            set { _chave3 = value; }
        }
    }

    public class ConsultasFonte : List<ConsultaFonte>
    {
        #region Construtores
        public ConsultasFonte() { }
        public ConsultasFonte(List<ConsultaFonte> pList) : base(pList) { }
        #endregion
    }
    #endregion

    #region Convênios

    /// <summary>
    /// Codigo, Nome and Descricao start as empty strings rather than null, and Remessas starts as
    /// an empty list. Layout has no initializer and can be null.
    /// </summary>
    public class ConvenioConciliacao
    {
        public int Id { get; set; }
        public int Sequencial { get; set; }

        /// <summary>
        /// Código único do convênio. Unico sistema interbancária
        /// </summary>
        public string Codigo { get; set; } = string.Empty;
        /// <summary>
        /// Sobrepoe o ConvenioBanco ou usa o default do convênio
        /// </summary>
        public string Nome { get; set; } = string.Empty;
        /// <summary>
        /// Descrição do convênio definida por nós
        /// </summary>
        public string Descricao { get; set; } = string.Empty;
        /// <summary>
        /// CriadoEm para controle analítico
        /// </summary>
        public DateTime CriadoEm { get; set; }
        /// <summary>
        /// AtualizadoEm para controle analítico
        /// </summary>
        public DateTime? AtualizadoEm { get; set; }
        /// <summary>
        /// Src.Conveniada
        /// Data do corte de operações
        /// </summary>
        public int DiaCorte { get; set; }
        /// <summary>
        /// Src.Conveniada
        /// Data corrida que se soma após os dias úteis do dia de corte (default 12 )
        /// </summary>
        public int DiasCorridosAposDataCorte { get; set; }
        /// <summary>
        /// Essa conciliação utiliza uma remessa de arquivo de consignação ou não
        /// </summary>
        public bool UtilizaRemessaConsignacao { get; set; }

        /// <summary>
        /// Data inicial de vigência desse convênio conciliação ( null se informado vai até o presente momento )
        /// </summary>
        public DateTime? DataVigenciaInicio { get; set; }
        /// <summary>
        /// Data final de vigência desse convênio conciliação ( null se informado é do inicio até o presente momento )
        /// </summary>
        public DateTime? DataVigenciaFim { get; set; }

        /// <summary>
        /// Layout de conciliação ao qual realiza o upload do arquivo
        /// </summary>
        public string Layout { get; set; }

        /// <summary>
        /// This starts empty, so callers can add to it without a null check, unless it has been
        /// replaced through the setter.
        /// </summary>
        public List<RemessaConciliacao> Remessas { get; set; } = new List<RemessaConciliacao>();
    }

    /// <summary>
    /// AnoReferencia and MesReferencia are taken from the cutoff date, per the comments.
    /// ArquivoRemessaId and ServicoId are nullable so that a remittance can record whether it came
    /// from an uploaded file or from the service flow.
    /// </summary>
    public class RemessaConciliacao
    {
        public int Id { get; set; }
        public int IdConvenioConciliacao { get; set; }

        public DateTime CriadoEm { get; set; }

        /// <summary>
        /// Convenio Referencia para pesquisa direta
        /// </summary>
        public int ConvenioId { get; set; }

        /// <summary>
        /// Ano Referencia para pesquisa direta (ano da data de corte)
        /// </summary>
        public int AnoReferencia { get; set; }
        /// <summary>
        /// Mês Referencia para pesquisa direta (mês da data de corte)
        /// </summary>
        public int MesReferencia { get; set; }

        /// <summary>
        /// Data do corte de operações
        /// </summary>
        public int DiaCorte { get; set; }
        /// <summary>
        /// Data da emissão da remessa para empregados
        /// </summary>
        public DateTime DataRemessa { get; set; }
        /// <summary>
        /// Dia inicial de vigência da remessa considerando o dia corte do mês anterior até o final do mês de referencia
        /// </summary>
        public DateTime DiaVigenciaInicial { get; set; }
        /// <summary>
        /// Dia final de vigência da remessa
        /// </summary>
        public DateTime DiaVigenciaFinal { get; set; }

        /// <summary>
        /// Quantidade de parcelas nessa remessa
        /// </summary>
        public int QuantidadeParcelas { get; set; }
        /// <summary>
        /// Valor Total das parcelas
        /// </summary>
        public double ValorTotalPagamentos { get; set; }
        /// <summary>
        /// Quantidade de empregadores que compõe a remessa
        /// </summary>
        public int QuantidadeEmpregadores { get; set; }

        /// <summary>
        /// StatusRemessa is an enum whose values are not defined in this file.
        /// </summary>
        public StatusRemessa Status { get; set; }

        /// <summary>
        /// Caso tenha sido gerada por arquivo
        /// </summary>
        public int? ArquivoRemessaId { get; set; }
        /// <summary>
        /// Caso tenha sido gerada pelo fluxo de serviço
        /// </summary>
        public int? ServicoId { get; set; }

        /// <summary>
        /// Nome do arquivo upado ou nome do serviço rodado
        /// </summary>
        public string Layout { get; set; }

        /// <summary>
        /// This starts as an empty list, for the same reason as Remessas above.
        /// </summary>
        public List<RemessaConciliacaoDetalhe> Detalhes { get; set; } = new List<RemessaConciliacaoDetalhe>();
    }

    public class RemessaConciliacaoDetalhe
    {
        public int Id { get; set; }
        public int RemessaId { get; set; }
        public int EmpregadorId { get; set; }
        public int QuantidadeParcelas { get; set; }
        /// <summary>
        /// This is a decimal, while RemessaConciliacao.ValorTotalPagamentos is a double. Comparing
        /// a header total with the sum of its details needs an explicit conversion.
        /// </summary>
        public decimal ValorPagamentos { get; set; }
    }

    #endregion

    #region Cotação

    /// <summary>
    /// Armazena os dados da cotação do indexador.
    /// </summary>
    [Serializable()]
    public class Cotacao
    {
        /// <summary>
        /// Only DataInicio and Taxa are documented. ValorAcumulado is stored as given and is not
        /// derived from Taxa here.
        /// </summary>
        public int CodigoIndexador { get; set; }

        public DateTime DataValidade { get; set; }

        /// <summary>
        /// Data de início de vigência da cotação.
        /// </summary>
        public DateTime DataInicio { get; set; }

        /// <summary>
        /// Valor da taxa.
        /// </summary>
        public double Taxa { get; set; }

        public double ValorAcumulado { get; set; }

        public DateTime DataDeCadastro { get; set; }
    }

    [Serializable()]
    public class Cotacoes : List<Cotacao>
    {
        public Cotacoes() { }
        public Cotacoes(System.Collections.Generic.List<Cotacao> pList) : base(pList) { }
    }
    #endregion

    #region CrediLink

    /// <summary>
    /// Armazena os dados da consulta Credilink
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("RESULTADO")]
    public class CrediLinkComercial : IConsultaExterna
    {
        /// <summary>
        /// This starts as a non-null list, so XmlSerializer can add to it while reading. A response
        /// with no REGISTRO elements leaves the list empty, not null.
        /// </summary>
        private List<RegistroCrediLinkComercial> _registro = new List<RegistroCrediLinkComercial>();

        private string _mensagem;

        /// <summary>
        /// With XmlElement on a list, each item is a REGISTRO element directly under RESULTADO,
        /// with no wrapping element. Changing this attribute changes the expected XML shape.
        /// </summary>
        [System.Xml.Serialization.XmlElement("REGISTRO")]
        public List<RegistroCrediLinkComercial> Registro
        {
            get { return _registro; }
            set { _registro = value; }
        }

        [System.Xml.Serialization.XmlElement("MSG")]
        public string Mensagem
        {
            get { return _mensagem; }
            set { _mensagem = value; }
        }
    }

    /// <summary>
    /// Armazena o registro das informações da consulta.
    /// </summary>
    public class RegistroCrediLinkComercial
    {
        /// <summary>
        /// This is an int, so CONTADOR text that does not parse as an integer makes XmlSerializer
        /// throw while reading the whole response.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CONTADOR")]
        public int Contador { get; set; }

        [System.Xml.Serialization.XmlElement("NOME")]
        public string Nome { get; set; }

        [System.Xml.Serialization.XmlElement("EMPRESA")]
        public string Empresa { get; set; }

        [System.Xml.Serialization.XmlElement("TELEFONE")]
        public string Telefone { get; set; }

        [System.Xml.Serialization.XmlElement("ENDERECO")]
        public string Endereco { get; set; }

        [System.Xml.Serialization.XmlElement("NUMERO")]
        public string Numero { get; set; }

        [System.Xml.Serialization.XmlElement("COMPLEMENTO")]
        public string Complemento { get; set; }

        [System.Xml.Serialization.XmlElement("BAIRRO")]
        public string Bairro { get; set; }

        [System.Xml.Serialization.XmlElement("CEP")]
        public string CEP { get; set; }

        [System.Xml.Serialization.XmlElement("CIDADE")]
        public string Cidade { get; set; }

        [System.Xml.Serialization.XmlElement("UF")]
        public string UF { get; set; }

        /// <summary>
        /// The element name is the upper-case CNPJ, while the property is Cnpj. XmlSerializer
        /// matches element names case-sensitively, so the attribute value has to stay upper-case.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CNPJ")]
        public string Cnpj { get; set; }
    }

    #endregion
}
