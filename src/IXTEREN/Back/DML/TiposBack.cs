using System.ComponentModel;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// Tipos (enumeradores) do back office e os conversores entre cada tipo e o código gravado no
    /// banco. Tipos de código inteiro: o valor numérico do membro é o próprio código, e um código
    /// sem membro passa adiante sem alteração. Tipos de código texto: um código sem membro é lido
    /// como o membro indicado no resumo do tipo.
    /// </summary>
    public static class TiposBack
    {
        #region Processamento (arquivos e serviços)

        /// <summary>
        /// Códigos (texto): "1" NaoProcessado, "2" Sucesso, "3" Erro, "4" Aguardando,
        /// "5" EmProcessamento, "6" Cancelado; código desconhecido = NaoProcessado.
        /// C_STATUSPROC de arquivos, linhas de arquivo, serviços e remessas de cessão.
        /// Cada membro leva o código no DefaultValue (lido por ToDefaultValue()).
        /// </summary>
        public enum StatusProcessamento
        {
            /// <summary>1 - Não captado.</summary>
            [DefaultValue("1")]
            NaoProcessado,

            /// <summary>2 - Captado com sucesso.</summary>
            [DefaultValue("2")]
            Sucesso,

            /// <summary>3 - Erro de captura.</summary>
            [DefaultValue("3")]
            Erro,

            /// <summary>4 - Aguardando captura.</summary>
            [DefaultValue("4")]
            Aguardando,

            /// <summary>5 - Captura em processamento.</summary>
            [DefaultValue("5")]
            EmProcessamento,

            /// <summary>6 - Captura cancelada pelo usuário.</summary>
            [DefaultValue("6")]
            Cancelado
        }

        /// <summary>
        /// Códigos (inteiro, ARTPARQ): 1 Aquisicao, 2 Baixa, 3 Cessao, 5 RetornoEmpregador.
        /// Arquivos que o back office processa pelo id do arquivo.
        /// </summary>
        public enum TipoArquivo
        {
            Aquisicao = 1,
            Baixa = 2,
            Cessao = 3,
            RetornoEmpregador = 5
        }

        /// <summary>
        /// Códigos (inteiro, SETPSERV): 1 Esteira_Proposta, 2 CapturaArquivoPagamento,
        /// 3 CapturaArquivoGlosa, 4 RemessaCessao, 5 LiquidacaoCessao.
        /// Serviços que o back office executa pelo id do serviço.
        /// </summary>
        public enum TipoServico
        {
            Esteira_Proposta = 1,
            CapturaArquivoPagamento = 2,
            CapturaArquivoGlosa = 3,
            RemessaCessao = 4,
            LiquidacaoCessao = 5
        }

        /// <summary>
        /// Converte o status de processamento no código gravado e vice-versa.
        /// </summary>
        public static string ConverterStatusProcessamento(StatusProcessamento pStatus)
        {
            switch (pStatus)
            {
                case StatusProcessamento.Sucesso: return "2";
                case StatusProcessamento.Erro: return "3";
                case StatusProcessamento.Aguardando: return "4";
                case StatusProcessamento.EmProcessamento: return "5";
                case StatusProcessamento.Cancelado: return "6";
                default: return "1";
            }
        }

        public static StatusProcessamento ConverterStatusProcessamento(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "2": return StatusProcessamento.Sucesso;
                case "3": return StatusProcessamento.Erro;
                case "4": return StatusProcessamento.Aguardando;
                case "5": return StatusProcessamento.EmProcessamento;
                case "6": return StatusProcessamento.Cancelado;
                default: return StatusProcessamento.NaoProcessado;
            }
        }

        /// <summary>
        /// Converte o tipo de arquivo no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoArquivo(TipoArquivo pTipoArquivo)
        {
            return (int)pTipoArquivo;
        }

        public static TipoArquivo ConverterTipoArquivo(int pCodigo)
        {
            return (TipoArquivo)pCodigo;
        }

        /// <summary>
        /// Converte o tipo de serviço no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoServico(TipoServico pTipoServico)
        {
            return (int)pTipoServico;
        }

        public static TipoServico ConverterTipoServico(int pCodigo)
        {
            return (TipoServico)pCodigo;
        }

        #endregion

        #region Cliente

        /// <summary>
        /// Códigos (texto, AOSEXO): "" NaoInformado, "M" Masculino, "F" Feminino;
        /// código desconhecido = NaoInformado.
        /// </summary>
        public enum Sexo
        {
            NaoInformado,
            Masculino,
            Feminino
        }

        /// <summary>
        /// Códigos (inteiro, AOESTCIV): 0 NaoInformado, 1 Solteiro, 2 Casado, 3 Divorciado,
        /// 4 Viuvo.
        /// </summary>
        public enum EstadoCivil
        {
            NaoInformado = 0,
            Solteiro = 1,
            Casado = 2,
            Divorciado = 3,
            Viuvo = 4
        }

        /// <summary>
        /// Sem código no banco (não é gravado). Pessoa física ou jurídica.
        /// </summary>
        public enum TipoPessoa
        {
            Fisica,
            Juridica
        }

        /// <summary>
        /// Códigos (inteiro, CLTPCONTA, OBTPCONTA): 1 Corrente, 2 Poupanca.
        /// </summary>
        public enum TipoConta
        {
            Corrente = 1,
            Poupanca = 2
        }

        /// <summary>
        /// Sem código no banco (não é gravado). Tipo do endereço.
        /// </summary>
        public enum TipoEndereco
        {
        }

        /// <summary>
        /// Converte o sexo no código gravado e vice-versa.
        /// </summary>
        public static string ConverterSexo(Sexo pSexo)
        {
            switch (pSexo)
            {
                case Sexo.Masculino: return "M";
                case Sexo.Feminino: return "F";
                default: return string.Empty;
            }
        }

        public static Sexo ConverterSexo(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "M": return Sexo.Masculino;
                case "F": return Sexo.Feminino;
                default: return Sexo.NaoInformado;
            }
        }

        /// <summary>
        /// Converte o estado civil no código gravado e vice-versa.
        /// </summary>
        public static int ConverterEstadoCivil(EstadoCivil pEstadoCivil)
        {
            return (int)pEstadoCivil;
        }

        public static EstadoCivil ConverterEstadoCivil(int pCodigo)
        {
            return (EstadoCivil)pCodigo;
        }

        /// <summary>
        /// Converte o tipo de conta no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoConta(TipoConta pTipoConta)
        {
            return (int)pTipoConta;
        }

        public static TipoConta ConverterTipoConta(int pCodigo)
        {
            return (TipoConta)pCodigo;
        }

        #endregion

        #region Operação e parcelas

        /// <summary>
        /// Códigos (inteiro, AOTPPROP, OPTPPROP): 0 NaoDefinido, 1 Nova, 2 Refinanciamento,
        /// 3 CompraDivida. O valor do membro também é gravado direto ((int)) na aquisição.
        /// </summary>
        public enum TipoProposta
        {
            NaoDefinido = 0,
            Nova = 1,
            Refinanciamento = 2,
            CompraDivida = 3
        }

        /// <summary>
        /// Códigos (inteiro, OPCODBACK): 1 Consignado, 2 Cartao.
        /// </summary>
        public enum TipoOperacaoBackOffice
        {
            Consignado = 1,
            Cartao = 2
        }

        /// <summary>
        /// Códigos (texto, OBTPBNF): "C" Cliente, "T" Terceiro; código desconhecido = Cliente.
        /// </summary>
        public enum TipoBeneficiario
        {
            Cliente,
            Terceiro
        }

        /// <summary>
        /// Códigos (inteiro, PACODMOV): 1 AlteracaoDeVencimento (estorno dos saldos antigos),
        /// 2 AlteracaoDeVencimento2 (lançamento dos saldos novos).
        /// </summary>
        public enum TipoMovimentoParcela
        {
            AlteracaoDeVencimento = 1,
            AlteracaoDeVencimento2 = 2
        }

        /// <summary>
        /// Códigos (texto, filtro das consultas de parcelas): "T" Todas, "A" Aberta,
        /// "L" Liquidada, "C" Cedida.
        /// </summary>
        public enum TipoSituacaoParcela
        {
            Todas,
            Aberta,
            Liquidada,
            Cedida
        }

        /// <summary>
        /// Códigos (inteiro, PBTPMOV): 1 Liquidacao (pagamento total), 2 Parcial (pagamento parcial).
        /// </summary>
        public enum TipoMovimentoBaixa
        {
            Liquidacao = 1,
            Parcial = 2
        }

        /// <summary>
        /// Converte o tipo de proposta no código gravado e vice-versa, e no texto de exibição.
        /// </summary>
        public static int ConverterTipoProposta(TipoProposta pTipoProposta)
        {
            return (int)pTipoProposta;
        }

        public static TipoProposta ConverterTipoProposta(int pCodigo)
        {
            return (TipoProposta)pCodigo;
        }

        public static string ConverterDescricaoTipoProposta(TipoProposta pTipoProposta)
        {
            switch (pTipoProposta)
            {
                case TipoProposta.Nova: return "Nova";
                case TipoProposta.Refinanciamento: return "Refinanciamento";
                case TipoProposta.CompraDivida: return "Compra de Dívida";
                default: return "Não Definido";
            }
        }

        /// <summary>
        /// Converte o tipo da operação de back office no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoOperacaoBackOffice(TipoOperacaoBackOffice pTipoOperacao)
        {
            return (int)pTipoOperacao;
        }

        public static TipoOperacaoBackOffice ConverterTipoOperacaoBackOffice(int pCodigo)
        {
            return (TipoOperacaoBackOffice)pCodigo;
        }

        /// <summary>
        /// Converte o tipo de beneficiário no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoBeneficiario(TipoBeneficiario pTipoBeneficiario)
        {
            switch (pTipoBeneficiario)
            {
                case TipoBeneficiario.Terceiro: return "T";
                default: return "C";
            }
        }

        public static TipoBeneficiario ConverterTipoBeneficiario(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "T": return TipoBeneficiario.Terceiro;
                default: return TipoBeneficiario.Cliente;
            }
        }

        /// <summary>
        /// Converte o tipo de movimento da parcela no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoMovimentoParcela(TipoMovimentoParcela pTipoMovimento)
        {
            return (int)pTipoMovimento;
        }

        public static TipoMovimentoParcela ConverterTipoMovimentoParcela(int pCodigo)
        {
            return (TipoMovimentoParcela)pCodigo;
        }

        /// <summary>
        /// Converte a situação da parcela no código do filtro.
        /// </summary>
        public static string ConverterTipoSituacaoParcela(TipoSituacaoParcela pTipoSituacao)
        {
            switch (pTipoSituacao)
            {
                case TipoSituacaoParcela.Aberta: return "A";
                case TipoSituacaoParcela.Liquidada: return "L";
                case TipoSituacaoParcela.Cedida: return "C";
                default: return "T";
            }
        }

        /// <summary>
        /// Converte o tipo de movimento da baixa no código gravado.
        /// </summary>
        public static int ConverterTipoMovimentoBaixa(TipoMovimentoBaixa pTipoMovimento)
        {
            return (int)pTipoMovimento;
        }

        /// <summary>
        /// Converte o código gravado (MOTPCALCSALDODEV) no tipo de cálculo do saldo devedor da
        /// modalidade; o código é o valor do membro.
        /// </summary>
        public static Modalidade.TipoCalcSaldoDev ConverterTipoCalcSaldoDev(int pCodigo)
        {
            return (Modalidade.TipoCalcSaldoDev)pCodigo;
        }

        #endregion

        #region Cessão

        /// <summary>
        /// Códigos (texto, CSTPCESS): "C" CompraTotal, "P" Participada, "R" Recompra;
        /// código desconhecido = CompraTotal.
        /// </summary>
        public enum TipoCessao
        {
            CompraTotal,
            Participada,
            Recompra
        }

        /// <summary>
        /// Códigos (texto, CSTPLNC): "O" Operacao, "P" Parcela; código desconhecido = Operacao.
        /// Cessões por operação ou por parcela.
        /// </summary>
        public enum TipoLancamentoCessao
        {
            Operacao,
            Parcela
        }

        /// <summary>
        /// Códigos (inteiro, CSSISTEXT): 1 MCC, 2 VortX, 3 Sicredi.
        /// Administradora (sistema externo) do lote de cessões.
        /// </summary>
        public enum TipoSistemaExternoCessao
        {
            MCC = 1,
            VortX = 2,
            Sicredi = 3
        }

        /// <summary>
        /// Códigos (texto, CSLAYOUTCAPT): "O" Operacao, "C" Contrato, "A" OperacaoEContrato;
        /// código desconhecido = Operacao. Número que o layout do arquivo de captura traz.
        /// </summary>
        public enum TipoLayoutCapturaAquisicao
        {
            Operacao,
            Contrato,
            OperacaoEContrato
        }

        /// <summary>
        /// Converte o tipo de cessão no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoCessao(TipoCessao pTipoCessao)
        {
            switch (pTipoCessao)
            {
                case TipoCessao.Participada: return "P";
                case TipoCessao.Recompra: return "R";
                default: return "C";
            }
        }

        public static TipoCessao ConverterTipoCessao(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "P": return TipoCessao.Participada;
                case "R": return TipoCessao.Recompra;
                default: return TipoCessao.CompraTotal;
            }
        }

        /// <summary>
        /// Converte o tipo de lançamento da cessão no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoLancamentoCessao(TipoLancamentoCessao pTipoLancamento)
        {
            switch (pTipoLancamento)
            {
                case TipoLancamentoCessao.Parcela: return "P";
                default: return "O";
            }
        }

        public static TipoLancamentoCessao ConverterTipoLancamentoCessao(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "P": return TipoLancamentoCessao.Parcela;
                default: return TipoLancamentoCessao.Operacao;
            }
        }

        /// <summary>
        /// Converte o sistema externo da cessão no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoSistemaExternoCessao(TipoSistemaExternoCessao pSistemaExterno)
        {
            return (int)pSistemaExterno;
        }

        public static TipoSistemaExternoCessao ConverterTipoSistemaExternoCessao(int pCodigo)
        {
            return (TipoSistemaExternoCessao)pCodigo;
        }

        /// <summary>
        /// Converte o layout de captura no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoLayoutCapturaAquisicao(TipoLayoutCapturaAquisicao pLayout)
        {
            switch (pLayout)
            {
                case TipoLayoutCapturaAquisicao.Contrato: return "C";
                case TipoLayoutCapturaAquisicao.OperacaoEContrato: return "A";
                default: return "O";
            }
        }

        public static TipoLayoutCapturaAquisicao ConverterTipoLayoutCapturaAquisicao(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "C": return TipoLayoutCapturaAquisicao.Contrato;
                case "A": return TipoLayoutCapturaAquisicao.OperacaoEContrato;
                default: return TipoLayoutCapturaAquisicao.Operacao;
            }
        }

        #endregion

        #region Histórico financeiro e lista restritiva

        /// <summary>
        /// Códigos (texto, HFATIVA, LRSTATUS): "S" Ativo, "N" Inativo; qualquer outro código =
        /// Inativo (como HFATIVA, ativo só quando "S").
        /// </summary>
        public enum TipoSituacao
        {
            Ativo,
            Inativo
        }

        /// <summary>
        /// Códigos (texto, HFTPES): "D" Debito, "C" Credito, "L" Lancamento;
        /// código desconhecido = Debito.
        /// </summary>
        public enum TipoHistoricoFinanceiro
        {
            Debito,
            Credito,
            Lancamento
        }

        /// <summary>
        /// Códigos (texto, HFDOCUM): "L" Liberacao, "E" Estorno; código desconhecido = Liberacao.
        /// </summary>
        public enum TipoHistoricoLiberacao
        {
            Liberacao,
            Estorno
        }

        /// <summary>
        /// Converte a situação no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoSituacao(TipoSituacao pSituacao)
        {
            switch (pSituacao)
            {
                case TipoSituacao.Ativo: return "S";
                default: return "N";
            }
        }

        public static TipoSituacao ConverterTipoSituacao(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "S": return TipoSituacao.Ativo;
                default: return TipoSituacao.Inativo;
            }
        }

        /// <summary>
        /// Converte o tipo do histórico financeiro no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoHistoricoFinanceiro(TipoHistoricoFinanceiro pTipoHistorico)
        {
            switch (pTipoHistorico)
            {
                case TipoHistoricoFinanceiro.Credito: return "C";
                case TipoHistoricoFinanceiro.Lancamento: return "L";
                default: return "D";
            }
        }

        public static TipoHistoricoFinanceiro ConverterTipoHistoricoFinanceiro(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "C": return TipoHistoricoFinanceiro.Credito;
                case "L": return TipoHistoricoFinanceiro.Lancamento;
                default: return TipoHistoricoFinanceiro.Debito;
            }
        }

        /// <summary>
        /// Converte o tipo de liberação do histórico no código gravado e vice-versa.
        /// </summary>
        public static string ConverterTipoHistoricoLiberacao(TipoHistoricoLiberacao pTipoLiberacao)
        {
            switch (pTipoLiberacao)
            {
                case TipoHistoricoLiberacao.Estorno: return "E";
                default: return "L";
            }
        }

        public static TipoHistoricoLiberacao ConverterTipoHistoricoLiberacao(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "E": return TipoHistoricoLiberacao.Estorno;
                default: return TipoHistoricoLiberacao.Liberacao;
            }
        }

        #endregion

        #region Retorno do empregador

        /// <summary>
        /// Códigos (texto, PCTPMOV): "T" Total, "P" Parcial; código desconhecido = Total.
        /// Movimento enviado pelo empregador para a parcela.
        /// </summary>
        public enum TipoMovimentoEmpregador
        {
            Total,
            Parcial
        }

        /// <summary>
        /// Códigos (texto, PCTPSIT): "C" Confirmado, "N" NaoConfirmado;
        /// código desconhecido = NaoConfirmado. Situação enviada pelo empregador para a parcela.
        /// </summary>
        public enum TipoSituacaoEmpregador
        {
            Confirmado,
            NaoConfirmado
        }

        /// <summary>
        /// Converte o código gravado no movimento enviado pelo empregador.
        /// </summary>
        public static TipoMovimentoEmpregador ConverterTipoMovimentoEmpregador(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "P": return TipoMovimentoEmpregador.Parcial;
                default: return TipoMovimentoEmpregador.Total;
            }
        }

        /// <summary>
        /// Converte o código gravado na situação enviada pelo empregador.
        /// </summary>
        public static TipoSituacaoEmpregador ConverterTipoSituacaoEmpregador(string pCodigo)
        {
            switch (pCodigo?.Trim())
            {
                case "C": return TipoSituacaoEmpregador.Confirmado;
                default: return TipoSituacaoEmpregador.NaoConfirmado;
            }
        }

        #endregion

        #region Consultas externas

        /// <summary>
        /// Códigos (inteiro, CFCODFONTE): 1 CrediLink.
        /// </summary>
        public enum TipoConsultaFonte
        {
            CrediLink = 1
        }

        /// <summary>
        /// Códigos (inteiro, CFMETODO): 1 CpfCnpj (chave 1 = CPF/CNPJ).
        /// </summary>
        public enum MetodoConsultaFonte
        {
            CpfCnpj = 1
        }

        /// <summary>
        /// Códigos (inteiro, gravado com cada XML do CrediLink): 1 CpfCnpj, 2 Completo,
        /// 3 Comercial, 4 Telefone, 5 Email, 6 VeiculosPlaca, 7 VeiculosCPFCNPJ,
        /// 8 VeiculosChassi, 9 VeiculosRenavam.
        /// </summary>
        public enum MetodosCrediLink
        {
            CpfCnpj = 1,
            Completo = 2,
            Comercial = 3,
            Telefone = 4,
            Email = 5,
            VeiculosPlaca = 6,
            VeiculosCPFCNPJ = 7,
            VeiculosChassi = 8,
            VeiculosRenavam = 9
        }

        /// <summary>
        /// Converte o tipo da consulta fonte no código gravado e vice-versa.
        /// </summary>
        public static int ConverterTipoConsultaFonte(TipoConsultaFonte pTipoConsulta)
        {
            return (int)pTipoConsulta;
        }

        public static TipoConsultaFonte ConverterTipoConsultaFonte(int pCodigo)
        {
            return (TipoConsultaFonte)pCodigo;
        }

        /// <summary>
        /// Converte o método da consulta fonte no código gravado e vice-versa.
        /// </summary>
        public static int ConverterMetodoConsultaFonte(MetodoConsultaFonte pMetodo)
        {
            return (int)pMetodo;
        }

        public static MetodoConsultaFonte ConverterMetodoConsultaFonte(int pCodigo)
        {
            return (MetodoConsultaFonte)pCodigo;
        }

        /// <summary>
        /// Converte o método do CrediLink no código gravado.
        /// </summary>
        public static int ConverterMetodosCrediLink(MetodosCrediLink pMetodo)
        {
            return (int)pMetodo;
        }

        #endregion

        #region Créditos a devolver e renegociação

        /// <summary>
        /// Códigos (texto, no DefaultValue, enviados por ToDefaultValue()): "P" Pendente,
        /// "D" Devolvido.
        /// </summary>
        public enum StatusCreditosDevolver
        {
            /// <summary>Crédito a devolver.</summary>
            [DefaultValue("P")]
            Pendente,

            /// <summary>Crédito devolvido.</summary>
            [DefaultValue("D")]
            Devolvido
        }

        /// <summary>
        /// Códigos (inteiro, OGSTATUS): 1 Criada, 2 Liquidada, 3 Cancelada. O membro vai às
        /// procedures como está, por isso o valor numérico é o código.
        /// </summary>
        public enum StatusReneg
        {
            Criada = 1,
            Liquidada = 2,
            Cancelada = 3
        }

        /// <summary>
        /// Converte o código gravado no status da renegociação.
        /// </summary>
        public static StatusReneg ConverterStatusReneg(int pCodigo)
        {
            return (StatusReneg)pCodigo;
        }

        #endregion
    }
}
