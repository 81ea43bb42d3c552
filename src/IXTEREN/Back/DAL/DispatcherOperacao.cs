/*
 * Moves operation data between the DML objects and a set of stored procedures. Each query method
 * passes a positional object array to AcessoTabelasIXTEREN.ObterRegistros, walks the first table
 * of the returned DataSet row by row and copies named columns into DML objects. Each write method
 * builds a positional array and hands it to ExecutarRequisicao. ConsultarOperacaoDadosRefin calls
 * ConsultarParcelasPropostaDadosRefin once per refinancing row to attach that row's installments.
 * The class declares only constants, so its methods can be called in any order.
 */
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Exceptions;
using IXTEREN.Util.DAL;
using System;
using System.Data;
using System.Linq;

namespace IXTEREN.Back.DAL
{
    /// <summary>
    /// Disparador de comandos de operação
    /// </summary>
    internal class DispatcherOperacao : DispatcherBaseJD
    {
        /// <summary>
        /// Each constant names one stored procedure. Arguments go in by position and results come
        /// back by column name, so pointing a constant at another procedure needs the same
        /// parameter order and the same result columns.
        /// </summary>
        private const string PROC_OPERACAO_CONSULTA_LISTA = "JD_SP_OPERACAO_CONSULTA_LISTA_V9";
        private const string PROC_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA = "JD_SP_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA_V3";
        private const string PROC_OPERACAO_CONSULTA_REFIN = "JD_SP_OPERACAO_CONSULTA_REFIN_V10";

        private const string PROC_OPERACAO_CONSULTA_DADOSBASICOS = "JD_SP_OPERACAO_CONSULTA_DADOSBASICOS_V16";
        private const string PROC_OPERACAO_CONSULTA_BENEFICIARIOS = "JD_SP_OPERACAO_CONSULTA_BENEFICIARIOS";

        private const string PROC_OPERACAO_PRORROGVCTO = "JD_SP_OPERACAO_PRORROGVCTO_V3";
        private const string PROC_OPERACAO_ALTERAR_MODALIDADE = "JD_SP_OPERACAO_ALTERAR_MODALIDADE_V2";

        /// <summary>
        /// The three insert procedures are called separately by IncluirOperacao,
        /// IncluirOperacaoCartao and IncluirOperacaoBeneficiario. Nothing here ties them into one
        /// transaction, so the caller decides their order.
        /// </summary>
        private const string PROC_OPERACAO_INCLUIR = "JD_SP_OPERACAO_INCLUIR_V5";
        private const string PROC_OPERACAO_CARTAO_INCLUIR = "JD_SP_OPERACAO_CARTAO_INCLUIR";
        private const string PROC_OPERACAO_BENEFICIARIO_INCLUIR = "JD_SP_OPERACAO_BENEFICIARIO_INCLUIR";

        /// <summary>
        /// The risk procedure serves both ConsultarOperacaoRisco and ConsultarOperacaoRiscoQtd. A
        /// flag in the second argument separates the two uses.
        /// </summary>
        private const string PROC_OPERACAO_RISCO = "JD_SP_OPERACAO_RISCO_V3";
        private const string PROC_OPERACAO_REFIN_CONSULTAR = "JD_SP_OPERACAO_REFIN_CONSULTAR_V2";
        private const string PROC_OPERACAO_REFIN_PARCELAS_CONSULTAR = "JD_SP_OPERACAO_REFIN_PARCELAS_CONSULTAR";

        private const string PROC_OPERACOES_REGULARIZAR = "JD_SP_OPERACOES_REGULARIZAR";

        private const string PROC_OPERACOES_ALTERAR = "JD_SP_OPERACOES_ALTERAR_V7";

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        public DispatcherOperacao()
        {
        }

        /// <summary>
        /// Retorna as informações básicas de operações
        /// </summary>
        /// <param name="pTipoBusca">Tipo de busca</param>
        /// <param name="pValor">Valor da busca</param>
        /// <returns>Lista de operações</returns>
        public DML.Operacoes ConsultarOperacoes(string pTipoBusca, string pValor, string pLoginUsuario)
        {
            // When the procedure gives no table or no rows, the caller gets an empty collection,
            // never null.
            var resultado = new DML.Operacoes();

            // The order here is search type, search value, then user login, and it must match the
            // procedure's parameter order.
            var param = new object[] { pTipoBusca, pValor, pLoginUsuario };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_CONSULTA_LISTA, ref param);

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                resultado = new DML.Operacoes();
                // Each row becomes one Operacao. A guarded column that holds DBNull leaves its
                // property at the type's default instead of converting.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var operacao = new DML.Operacao();

                    if (row["OPNROPER"] != DBNull.Value)
                    {
                        operacao.NumeroOperacao = Convert.ToString(row["OPNROPER"]);
                    }

                    if (row["OPNROPEREXT"] != DBNull.Value)
                    {
                        operacao.NumeroOperacaoExterna = Convert.ToString(row["OPNROPEREXT"]);
                    }

                    if (row["OPOPERCONS"] != DBNull.Value)
                    {
                        operacao.NumeroOperacaoConsignada = Convert.ToString(row["OPOPERCONS"]);
                    }

                    if (row["OPNRPROP"] != DBNull.Value)
                    {
                        operacao.NumeroProposta = Convert.ToInt32(row["OPNRPROP"]);
                    }

                    if (row["OPTPPROP"] != DBNull.Value)
                    {
                        // TiposBack maps the raw integer to the proposal-type value, and that
                        // mapping decides which codes are accepted.
                        operacao.TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(row["OPTPPROP"]));
                    }

                    if (row["OPDTBASE"] != DBNull.Value)
                    {
                        operacao.DataBase = Convert.ToDateTime(row["OPDTBASE"]);
                    }

                    if (row["OPDT1VCTO"] != DBNull.Value)
                    {
                        operacao.Data1Vcto = Convert.ToDateTime(row["OPDT1VCTO"]);
                    }

                    if (row["OPDTULTVCTO"] != DBNull.Value)
                    {
                        operacao.DataUltVcto = Convert.ToDateTime(row["OPDTULTVCTO"]);
                    }

                    if (row["OPDTLIQ"] != DBNull.Value)
                    {
                        operacao.DataLiquidacao = Convert.ToDateTime(row["OPDTLIQ"]);
                    }

                    if (row["OPESTORNO"] != DBNull.Value)
                    {
                        // An OPESTORNO of "S" or "C" marks the operation as reversed. Any other
                        // non-null text gives false.
                        operacao.OperacaoEstornada = Convert.ToString(row["OPESTORNO"]).Equals("S") || Convert.ToString(row["OPESTORNO"]).Equals("C");
                    }

                    if (row["OPVLRFIN"] != DBNull.Value)
                    {
                        operacao.ValorFinanciado = Convert.ToDouble(row["OPVLRFIN"]);
                    }

                    if (row["OPVLRBRUTO"] != DBNull.Value)
                    {
                        operacao.ValorBruto = Convert.ToDouble(row["OPVLRBRUTO"]);
                    }

                    if (row["OPVLRPARC"] != DBNull.Value)
                    {
                        operacao.ValorParcela = Convert.ToDouble(row["OPVLRPARC"]);
                    }

                    if (row["OPQTDPARC"] != DBNull.Value)
                    {
                        operacao.Prazo = Convert.ToInt32(row["OPQTDPARC"]);
                    }

                    if (row["OPPARCLIQ"] != DBNull.Value)
                    {
                        operacao.QuantidadeParcelasLiquidadas = Convert.ToInt32(row["OPPARCLIQ"]);
                    }
                    if (row["OPCEDIDA"] != DBNull.Value)
                    {
                        // Only the exact text "S" gives true. The comparison is ordinal and
                        // case-sensitive, so "s" or "S " gives false.
                        operacao.OperacaoCedida = Convert.ToString(row["OPCEDIDA"]) == "S";
                    }
                    if (row["OPADE"] != DBNull.Value)
                    {
                        operacao.ADE = Convert.ToString(row["OPADE"]);
                    }
                    if (row["OPOPERAVERB"] != DBNull.Value)
                    {
                        operacao.OperacaoAverbada = Convert.ToString(row["OPOPERAVERB"]);
                    }

                    // OPCODCLI is read without a DBNull guard, so the column must be present and
                    // non-null in every row, or Convert.ToInt32 throws.
                    operacao.CodigoCliente = Convert.ToInt32(row["OPCODCLI"]);

                    var cliente = new DML.Cliente();
                    // DadosPessoais is created before the client fields are set, because they are
                    // written straight into it.
                    cliente.DadosCliente = new Cliente.DadosPessoais();

                    // The client columns are unguarded. Convert.ToString turns a DBNull into an
                    // empty string, so a missing CPF, name or matricula shows up as "" and no
                    // exception is raised.
                    cliente.DadosCliente.CPF = Convert.ToString(row["CLCPF"]);
                    cliente.DadosCliente.NomeCliente = Convert.ToString(row["CLNOMECLI"]);
                    cliente.DadosCliente.Matricula = Convert.ToString(row["CLNRBENEF"]);

                    operacao.Cliente = cliente;

                    //Add na lista de resultados
                    resultado.Add(operacao);
                }
            }

            return resultado;
        }

        /// <summary>
        /// Retorna a operação filtrada pelo tipo de proposta
        /// </summary>
        /// <param name="pTipoBusca">Tipo de busca</param>
        /// <param name="pValor">Valor da busca</param>
        /// <param name="pTipoProposta">Tipo da PROPOSTA REALIZADO DA TABELA FINANCEIRO</param>
        /// <returns>Objeto DML.Operacoes</returns>
        public DML.Operacoes ConsultarOperacoesTipoProposta(string pTipoBusca, string pValor, int pTipoProposta)
        {
            // As in ConsultarOperacoes, the result is an empty collection when nothing matches.
            var resultado = new DML.Operacoes();

            // The proposal type travels as an int after the two search strings, and this procedure
            // receives no user login.
            var param = new object[] { pTipoBusca, pValor, pTipoProposta };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA, ref param);

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                resultado = new DML.Operacoes();
                foreach (DataRow row in ds.Tables[0].Rows)
                {

                    var operacao = new DML.Operacao();

                    if (row["OPNROPER"] != DBNull.Value)
                    {
                        operacao.NumeroOperacao = Convert.ToString(row["OPNROPER"]);
                    }

                    if (row["OPNROPEREXT"] != DBNull.Value)
                    {
                        operacao.NumeroOperacaoExterna = Convert.ToString(row["OPNROPEREXT"]);
                    }

                    if (row["OPOPERCONS"] != DBNull.Value)
                    {
                        operacao.NumeroOperacaoConsignada = Convert.ToString(row["OPOPERCONS"]);
                    }



                    if (row["OPNRPROP"] != DBNull.Value)
                    {
                        operacao.NumeroProposta = Convert.ToInt32(row["OPNRPROP"]);
                    }

                    if (row["OPTPPROP"] != DBNull.Value)
                    {
                        operacao.TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(row["OPTPPROP"]));
                    }

                    if (row["OPDTBASE"] != DBNull.Value)
                    {
                        operacao.DataBase = Convert.ToDateTime(row["OPDTBASE"]);
                    }

                    if (row["OPDT1VCTO"] != DBNull.Value)
                    {
                        operacao.Data1Vcto = Convert.ToDateTime(row["OPDT1VCTO"]);
                    }

                    if (row["OPDTULTVCTO"] != DBNull.Value)
                    {
                        operacao.DataUltVcto = Convert.ToDateTime(row["OPDTULTVCTO"]);
                    }

                    if (row["OPDTLIQ"] != DBNull.Value)
                    {
                        operacao.DataLiquidacao = Convert.ToDateTime(row["OPDTLIQ"]);
                    }

                    if (row["OPESTORNO"] != DBNull.Value)
                    {
                        // Only "S" counts as reversed here, while ConsultarOperacoes also accepts
                        // "C". The same row can therefore read differently in the two lists.
                        operacao.OperacaoEstornada = Convert.ToString(row["OPESTORNO"]) == "S";
                    }

                    if (row["OPVLRFIN"] != DBNull.Value)
                    {
                        operacao.ValorFinanciado = Convert.ToDouble(row["OPVLRFIN"]);
                    }

                    if (row["OPVLRBRUTO"] != DBNull.Value)
                    {
                        operacao.ValorBruto = Convert.ToDouble(row["OPVLRBRUTO"]);
                    }

                    if (row["OPVLRPARC"] != DBNull.Value)
                    {
                        operacao.ValorParcela = Convert.ToDouble(row["OPVLRPARC"]);
                    }

                    if (row["OPQTDPARC"] != DBNull.Value)
                    {
                        operacao.Prazo = Convert.ToInt32(row["OPQTDPARC"]);
                    }

                    if (row["OPPARCLIQ"] != DBNull.Value)
                    {
                        operacao.QuantidadeParcelasLiquidadas = Convert.ToInt32(row["OPPARCLIQ"]);
                    }

                    if (row["OPCEDIDA"] != DBNull.Value)
                    {
                        operacao.OperacaoCedida = Convert.ToString(row["OPCEDIDA"]) == "S";
                    }

                    // The club-benefit columns are read only by this query. In turn it skips
                    // OPADE, OPOPERAVERB and OPCODCLI, so CodigoCliente, ADE and OperacaoAverbada
                    // keep their defaults in these results.
                    if (row["OPCODCLUBEBENEFICIOS"] != DBNull.Value)
                    {
                        operacao.CodigoClubeBeneficios = Convert.ToInt32(row["OPCODCLUBEBENEFICIOS"]);
                    }

                    if (row["OPNOMECLUBEBENEFICIOS"] != DBNull.Value)
                    {
                        operacao.NomeClubeBeneficios = Convert.ToString(row["OPNOMECLUBEBENEFICIOS"]);
                    }

                    // Client data is built the same way as in ConsultarOperacoes, from unguarded
                    // CLCPF, CLNOMECLI and CLNRBENEF.
                    var cliente = new DML.Cliente();
                    cliente.DadosCliente = new Cliente.DadosPessoais();

                    cliente.DadosCliente.CPF = Convert.ToString(row["CLCPF"]);
                    cliente.DadosCliente.NomeCliente = Convert.ToString(row["CLNOMECLI"]);
                    cliente.DadosCliente.Matricula = Convert.ToString(row["CLNRBENEF"]);

                    operacao.Cliente = cliente;

                    //Add na lista de resultados
                    resultado.Add(operacao);
                }
            }

            return resultado;
        }

        /// <summary>
        /// Returns the refinancing candidates for an employer code, CPF and matricula. Every item
        /// comes back with PermiteRefinanciamento set to true, so any eligibility filtering must
        /// already have happened in the procedure or must happen in the caller.
        /// </summary>
        public DML.OperacoesRefin ConsultarOperacoesRefin(int pCodigoEmpregador, string pCPF, string pMatricula)
        {
            // An empty OperacoesRefin comes back when the procedure yields no rows.
            var resultado = new DML.OperacoesRefin();

            var param = new object[] { pCodigoEmpregador, pCPF, pMatricula };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_CONSULTA_REFIN, ref param);

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // ParcelasEmAberto is total installments minus paid ones: with OPQTDPARC = 84 and
                // OPPARCLIQ = 20 it is 64. Both columns must be present and non-null for this
                // subtraction, even though the neighbouring fields tolerate their absence.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Fields read through ExisteCampo fall back to an empty string, 0 or
                    // DateTime.MinValue when the column is absent; ParcelasEmAberto reads OPQTDPARC
                    // and OPPARCLIQ directly. SaldoOperacao, CodigoBanco and Observacao are always
                    // blank here.
                    resultado.Add(new OperacaoRefin()
                    {
                        CPF = row.ExisteCampo("CLCPF") ? row.FieldToString("CLCPF") : string.Empty,
                        CodigoCliente = row.ExisteCampo("OPCODCLI") ? row.FieldToString("OPCODCLI") : string.Empty,
                        Matricula = row.ExisteCampo("CLNRBENEF") ? row.FieldToString("CLNRBENEF") : string.Empty,
                        CodigoEmpregador = row.ExisteCampo("OPCODEMPR") ? row.FieldToInt("OPCODEMPR") : 0,
                        CodigoOrgao = row.ExisteCampo("OPCODORGAO") ? row.FieldToInt("OPCODORGAO") : 0,
                        CodigoPromotora = row.ExisteCampo("OPCODPROM") ? row.FieldToInt("OPCODPROM") : 0,
                        NumeroOperacao = row.ExisteCampo("OPNROPER") ? row.FieldToString("OPNROPER") : string.Empty,
                        ValorParcela = row.ExisteCampo("OPVLRPARC") ? row.FieldToDouble("OPVLRPARC") : 0,
                        DataBase = row.ExisteCampo("OPDTBASE") ? row.FieldToDateTime("OPDTBASE") : DateTime.MinValue,
                        DataUltimoVencimento = row.ExisteCampo("OPDTULTVCTO") ? row.FieldToDateTime("OPDTULTVCTO") : DateTime.MinValue,
                        QuantidadeDeParcelas = row.ExisteCampo("OPQTDPARC") ? row.FieldToInt("OPQTDPARC") : 0,
                        ParcelasPagas = row.ExisteCampo("OPPARCLIQ") ? row.FieldToInt("OPPARCLIQ") : 0,
                        ParcelasEmAberto = Convert.ToInt32(row["OPQTDPARC"]) - Convert.ToInt32(row["OPPARCLIQ"]),
                        PermiteRefinanciamento = true,

                        Observacao = string.Empty,

                        IDExterno = row.ExisteCampo("OPIDEXT") ? row.FieldToString("OPIDEXT") : string.Empty,

                        CodigoBanco = string.Empty,
                        SaldoOperacao = 0,
                        CodigoFIDC = row.ExisteCampo("CSCODFIDC") ? row.FieldToInt("CSCODFIDC") : 0,
                        DescricaoFIDC = row.ExisteCampo("FINOMEFIDC") ? row.FieldToString("FINOMEFIDC") : string.Empty,
                        NumeroContratoExterno = row.ExisteCampo("OPNROPEREXT") ? row.FieldToString("OPNROPEREXT") : string.Empty
                    });
                }
            }

            // The items keep the procedure's row order. Nothing here sorts or removes duplicates.
            return resultado;
        }
      
        /// <summary>
        /// Returns null when the operation is not found, unlike the list queries, which return
        /// empty collections. Callers must test for null before using the result.
        /// </summary>
        public DML.Operacao ConsultarOperacaoDadosBasicos(string pNumeroOperacao)
        {
            DML.Operacao resultado = null;

            // The operation number is the only argument.
            var param = new object[] { pNumeroOperacao };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_CONSULTA_DADOSBASICOS, ref param);

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Every pass through the loop replaces resultado, so if the procedure returns
                // several rows, only the last one is returned.
                foreach (DataRow row in ds.Tables[0].Rows)
                {

                    // Only CTDDD, CTFONE and CLEMAIL go through ExisteCampo. Every other column
                    // must exist, and the date and numeric ones must be non-null, or Convert
                    // throws. TipoPropostaDescricao converts OPTPPROP twice: first to the
                    // proposal-type value, then that value to its description. CLTPCONTA goes
                    // through TiposBack.ConverterTipoConta in the same way.
                    resultado = new DML.Operacao()
                    {
                        NumeroOperacao = Convert.ToString(row["OPNROPER"]),
                        NumeroOperacaoExterna = Convert.ToString(row["OPNROPEREXT"]),
                        TipoOperacaoBackOffice = TiposBack.ConverterTipoOperacaoBackOffice(Convert.ToInt32(row["OPCODBACK"])),
                        NumeroProposta = Convert.ToInt32(row["OPNRPROP"]),
                        TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(row["OPTPPROP"])),
                        TipoPropostaDescricao = TiposBack.ConverterDescricaoTipoProposta(TiposBack.ConverterTipoProposta(Convert.ToInt32(row["OPTPPROP"]))),
                        CodigoCliente = Convert.ToInt32(row["OPCODCLI"]),
                        DataBase = Convert.ToDateTime(row["OPDTBASE"]),
                        Data1Vcto = Convert.ToDateTime(row["OPDT1VCTO"]),
                        DataUltVcto = Convert.ToDateTime(row["OPDTULTVCTO"]),
                        DataLiquidacao = Convert.ToDateTime(row["OPDTLIQ"]),
                        OperacaoEstornada = Convert.ToString(row["OPESTORNO"]).Equals("S") || Convert.ToString(row["OPESTORNO"]).Equals("C"),
                        DataDeIntegracao = Convert.ToDateTime(row["OPDTINT"]),
                        ValorSolicitado = Convert.ToDouble(row["OPVLRSOL"]),
                        ValorIOF = Convert.ToDouble(row["OPVLRIOF"]),
                        ValorFinanciado = Convert.ToDouble(row["OPVLRFIN"]),
                        Prazo = Convert.ToInt32(row["OPQTDPARC"]),
                        ValorParcela = Convert.ToDouble(row["OPVLRPARC"]),
                        ValorBruto = Convert.ToDouble(row["OPVLRBRUTO"]),
                        ValorLiquido = Convert.ToDouble(row["OPVLRLIQ"]),
                        ValorCompra = Convert.ToDouble(row["OPVLRCOMPRA"]),
                        ValorRefin = Convert.ToDouble(row["OPVLRREFIN"]),
                        ValorDespesas = Convert.ToDouble(row["OPVLRDSP"]),
                        ValorTC = Convert.ToDouble(row["OPVLRTC"]),
                        ValorComissao = Convert.ToDouble(row["OPVLRCMSS"]),
                        ValorSeguro = Convert.ToDouble(row["OPVLRSEGURO"]),
                        CodigoMatriz = Convert.ToInt32(row["OPCODMAT"]),
                        CodigoPromotora = Convert.ToInt32(row["OPCODPROM"]),
                        CodigoGerente = Convert.ToInt32(row["OPCODGER"]),
                        CodigoOperador = Convert.ToInt32(row["OPCODOPE"]),
                        CodigoLoja = Convert.ToInt32(row["OPCODLOJA"]),
                        CodigoEmpregador = Convert.ToInt32(row["OPCODEMPR"]),
                        NomeEmpregador = Convert.ToString(row["EMNOMEEMP"]),
                        CodigoOrgao = Convert.ToInt32(row["OPCODORGAO"]),
                        NomeOrgao = Convert.ToString(row["ORNOMEORG"]),
                        LayoutConsig = Convert.ToString(row["EMLAYOUT"]),
                        CodigoTabela = Convert.ToString(row["OPTABELA"]),
                        IDTabela = Convert.ToInt32(row["OPIDTABFIN"]),
                        QuantidadeParcelasLiquidadas = Convert.ToInt32(row["OPPARCLIQ"]),
                        CodigoModalidade = Convert.ToInt32(row["OPCODMDOP"]),
                        NomeModalidade = Convert.ToString(row["MODALIDADEDESCR"]),
                        CodigoProduto = Convert.ToInt32(row["OPCODPRD"]),
                        UsuarioDigitador = Convert.ToInt32(row["OPUSUCAD"]),
                        NomeUsuarioDigitador = Convert.ToString(row["NOMEUSUCAD"]),
                        IDFormalizacao = Convert.ToString(row["OPIDFORMALIZACAO"]),
                        TaxaAP_AM = Convert.ToDouble(row["OPTXAPAM"]),
                        TaxaAP_AA = Convert.ToDouble(row["OPTXAPAA"]),
                        TaxaCL_AM = Convert.ToDouble(row["OPTXCLAM"]),
                        TaxaCL_AA = Convert.ToDouble(row["OPTXCLAA"]),
                        TaxaNOM_AM = Convert.ToDouble(row["OPTXNOMAM"]),
                        TaxaNOM_AA = Convert.ToDouble(row["OPTXNOMAA"]),
                        TaxaCET_AM = Convert.ToDouble(row["OPTXCETAM"]),
                        TaxaCET_AA = Convert.ToDouble(row["OPTXCETAA"]),
                        OperacaoCedida = Convert.ToString(row["OPCEDIDA"]) == "S",
                        ADE = Convert.ToString(row["OPADE"]),
                        OperacaoAverbada = Convert.ToString(row["OPOPERAVERB"]),
                        NumeroOperacaoConsignada = Convert.ToString(row["OPOPERCONS"]),

                        Cliente = new Cliente()
                        {
                            DadosCliente = new Cliente.DadosPessoais()
                            {
                                CPF = Convert.ToString(row["CLCPF"]),
                                NomeCliente = Convert.ToString(row["CLNOMECLI"]),
                                Matricula = Convert.ToString(row["CLNRBENEF"]),
                                DDD = row.ExisteCampo("CTDDD") ? row.FieldToString("CTDDD") : string.Empty,
                                TelefoneCelular = row.ExisteCampo("CTFONE") ? row.FieldToString("CTFONE") : string.Empty,
                                Email = row.ExisteCampo("CLEMAIL") ? row.FieldToString("CLEMAIL") : string.Empty
                            },
                            DadosBancarios = new Cliente.ClienteDadosBancarios()
                            {
                                TipoConta = TiposBack.ConverterTipoConta(Convert.ToInt32(row["CLTPCONTA"])),
                                CodigoBanco = Convert.ToString(row["CLBCONR"]),
                                Agencia = Convert.ToString(row["CLAGNR"]),
                                Conta = Convert.ToString(row["CLCONTA"]),
                                ContaDV = Convert.ToString(row["CLCONTADV"])
                            }
                        }
                    };
                }
            }

            return resultado;
        }

        public DML.OperacaoBeneficiarios ConsultarOperacaoBeneficiarios(string pNumeroOperacao)
        {
            // The beneficiary list starts empty and stays empty when no rows are returned.
            var resultado = new DML.OperacaoBeneficiarios();

            var param = new object[] { pNumeroOperacao };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_CONSULTA_BENEFICIARIOS, ref param);

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The optional OBDTSTATUS column is checked once for the whole table, not per row.
                // When it is absent, or null in a given row, DataStatus becomes DateTime.MinValue.
                var contemCampoData = ds.Tables[0].Columns.Contains("OBDTSTATUS");

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // TipoBeneficiario is converted from a string code and TipoConta from an
                    // integer code, both through TiposBack. All other columns are read unguarded
                    // and must be present.
                    resultado.Add(new DML.OperacaoBeneficiario()
                    {
                        NumeroOperacao = Convert.ToString(row["OBNROPER"]),
                        Controle = Convert.ToInt32(row["OBCNTRL"]),
                        TipoBeneficiario = TiposBack.ConverterTipoBeneficiario(Convert.ToString(row["OBTPBNF"])),
                        NomeBeneficiario = Convert.ToString(row["OBNOMEBNF"]),
                        CPF_CNPJ = Convert.ToString(row["OBCGC"]),
                        NumeroBanco = Convert.ToString(row["OBNRBCO"]),
                        NumeroAgencia = Convert.ToString(row["OBNRAGE"]),
                        NumeroConta = Convert.ToString(row["OBNRCC"]),
                        DigitoConta = Convert.ToString(row["OBDVCC"]),
                        TipoConta = TiposBack.ConverterTipoConta(Convert.ToInt32(row["OBTPCONTA"])),
                        Valor = Convert.ToDouble(row["OBVALOR"]),
                        CodigoLiberacao = Convert.ToInt32(row["OBCODLIB"]),
                        DescricaoLiberacao = Convert.ToString(row["DSCLIB"]),
                        DataStatus = (contemCampoData && row["OBDTSTATUS"] != DBNull.Value) ? Convert.ToDateTime(row["OBDTSTATUS"]) : DateTime.MinValue
                    });
                }
            }

            return resultado;
        }

        /// <summary>
        /// Runs one query for the refinancing records of an operation, then one more query per
        /// returned row for its installments. For example, three rows cost four procedure calls in
        /// total.
        /// </summary>
        public DML.OperacoesRefin ConsultarOperacaoDadosRefin(string pNumeroOperacao)
        {
            var param = new object[] { pNumeroOperacao };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_REFIN_CONSULTAR, ref param);

            // The collection is created after the query, but it is still returned empty when no
            // rows come back.
            DML.OperacoesRefin resultado = new OperacoesRefin();

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var operacaoRefin = new OperacaoRefin();

                    operacaoRefin.NumeroOperacao = Convert.ToString(row["ORNROPER"]);
                    operacaoRefin.NumeroOperacaoRenegociada = Convert.ToString(row["ORNROPERRENEG"]);
                    operacaoRefin.CodigoCliente = Convert.ToString(row["ORCODCLI"]);
                    operacaoRefin.CPF = Convert.ToString(row["ORCPF"]);
                    operacaoRefin.Matricula = Convert.ToString(row["ORMATRICULA"]);
                    operacaoRefin.SaldoOperacao = Convert.ToDouble(row["ORSALDO"]);
                    operacaoRefin.ValorParcela = Convert.ToDouble(row["ORVLRPARC"]);
                    operacaoRefin.QuantidadeDeParcelas = Convert.ToInt32(row["ORQTDPARC"]);
                    operacaoRefin.QuantidadeParcelasAVencer = Convert.ToInt32(row["ORQTDPARCAVN"]);
                    operacaoRefin.QuantidadeParcelasVencidas = Convert.ToInt32(row["ORQTDPARCVCD"]);
                    // Here ParcelasEmAberto comes straight from ORQTDPARCAB.
                    // ConsultarOperacoesRefin instead computes it as total minus paid
                    // installments.
                    operacaoRefin.ParcelasEmAberto = Convert.ToInt32(row["ORQTDPARCAB"]);
                    operacaoRefin.NumeroContratoExterno = Convert.ToString(row["ORNROPEREXT"]);

                    // The installment lookup receives the method's own pNumeroOperacao, not the
                    // row's ORNROPER, together with the row's renegotiated number. This pair
                    // selects the installments for that one refinancing record.
                    operacaoRefin.ParcelasRefinanciadas = ConsultarParcelasPropostaDadosRefin(pNumeroOperacao, operacaoRefin.NumeroOperacaoRenegociada);

                    resultado.Add(operacaoRefin);
                }
            }

            return resultado;
        }

        /// <summary>
        /// Returns the installments linking a contract to one renegotiated contract, as an empty
        /// ParcelasRefin when there are none. ConsultarOperacaoDadosRefin calls it for each row.
        /// </summary>
        public DML.ParcelasRefin ConsultarParcelasPropostaDadosRefin(string pNumeroContrato, string pNumeroContratoRenegociado)
        {
            var param = new object[] { pNumeroContrato, pNumeroContratoRenegociado };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_REFIN_PARCELAS_CONSULTAR, ref param);

            DML.ParcelasRefin resultado = new ParcelasRefin();

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // All seven columns are read without DBNull guards, so a null vencimento or
                    // value in any row makes Convert throw.
                    resultado.Add(new ParcelaRefin()
                    {
                        NumeroOperacao = Convert.ToString(row["ORPNROPER"]),
                        NumeroOperacaoRenegociada = Convert.ToString(row["ORPNROPERRENEG"]),
                        NumeroParcela = Convert.ToInt32(row["ORPNRPARC"]),
                        ValorParcela = Convert.ToDouble(row["ORPVLRPARC"]),
                        SaldoParcela = Convert.ToDouble(row["ORPSLDPARC"]),
                        DataDeVencimento = Convert.ToDateTime(row["ORPDTVCTO"]),
                        ValorConfirmado = Convert.ToDouble(row["ORPVLRCONF"])
                    });
                }
            }

            return resultado;
        }

        /// <summary>
        /// Shorthand that sends no base date. The other overload turns that into DBNull.Value.
        /// </summary>
        public DataSet ConsultarOperacaoRisco(string pCpf)
        {
            return ConsultarOperacaoRisco(pCpf, null);
        }

        public DataSet ConsultarOperacaoRisco(string pCpf, DateTime? pDataBase)
        {
            // A missing date is sent as DBNull.Value instead of a boxed null, and a present date
            // is boxed as is.
            var dataBase = (object)DBNull.Value;
            if (pDataBase.HasValue)
            {
                dataBase = pDataBase.Value;
            }

            // The same procedure is used by ConsultarOperacaoRiscoQtd, which sends "S" in the
            // second position. Here "N" is sent, the trailing 0 fills the last slot, and the whole
            // DataSet is returned to the caller unparsed.
            var param = new object[] { pCpf, "N", dataBase, 0 };
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACAO_RISCO, ref param);
        }

        /// <summary>
        /// Shorthand for the count overload with no base date.
        /// </summary>
        public int ConsultarOperacaoRiscoQtd(string pCpf)
        {
            return ConsultarOperacaoRiscoQtd(pCpf, null);
        }

        public int ConsultarOperacaoRiscoQtd(string pCpf, DateTime? pDataBase)
        {
            // pDataBase goes into the array as is, so a missing date is a plain null here, while
            // ConsultarOperacaoRisco sends DBNull.Value.
            var param = new object[] { pCpf, "S", pDataBase, 0 };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACAO_RISCO, ref param);

            // The count is read back from the array's last element after the call, so that slot
            // works as an output: it starts at 0 and is expected to hold the result afterwards.
            // Any new parameter appended after it would be read as the count instead.
            return Convert.ToInt32(param[param.Length - 1]);
        }

        public void AlterarVencimentoOperacao(string pNumeroOperacao, double pTaxaAP_am,double pTaxaNOM_am, double pTaxaCET_am, DateTime pDt1Vcto, DateTime pDtUltVcto, Int32 pCodigoUsuario)
        {
            // DateTime.Now comes from the process clock at call time and goes in second. Only the
            // three monthly rates are sent, after the user code and before the two due dates.
            var param = new object[] {pNumeroOperacao, DateTime.Now, pCodigoUsuario, pTaxaAP_am, pTaxaNOM_am, pTaxaCET_am, pDt1Vcto, pDtUltVcto};

            // The return value of the procedure is ignored.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACAO_PRORROGVCTO, ref param);
        }

        /// <summary>
        /// Inserts one operation. A return value of 1 from the procedure is treated as "operation
        /// number already exists" and raised as EBackOfficeBaseException. Any other return value is
        /// accepted without a check.
        /// </summary>
        public void IncluirOperacao(Operacao pOperacao)
        {
            // A null or empty card number becomes an empty string, so the last argument is never
            // null.
            string numeroCartao = (string.IsNullOrEmpty(pOperacao.NumeroCartao)) ? string.Empty : pOperacao.NumeroCartao;

            // The array is positional and must follow the procedure's parameter order exactly.
            // DateTime.Now is inserted between CodigoProponente and CodigoUsuario, the proposal
            // type goes in through TiposBack as its numeric form, and the converted
            // TipoOperacaoBackOffice fills two consecutive positions.
            var param = new object[] {
                pOperacao.NumeroOperacao,
                pOperacao.NumeroProposta,
                TiposBack.ConverterTipoProposta(pOperacao.TipoProposta),
                pOperacao.CodigoCliente,

                pOperacao.DataBase,
                pOperacao.ValorSolicitado,
                pOperacao.ValorIOF,
                pOperacao.ValorFinanciado,
                pOperacao.Prazo,
                pOperacao.ValorParcela,
                pOperacao.ValorBruto,
                pOperacao.ValorLiquido,
                pOperacao.ValorCompra,
                pOperacao.ValorDespesas,
                pOperacao.ValorTC,
                pOperacao.ValorComissao,
                pOperacao.CodigoMatriz,
                pOperacao.CodigoPromotora,
                pOperacao.CodigoGerente,
                pOperacao.CodigoOperador,
                pOperacao.CodigoLoja,
                pOperacao.CodigoEmpregador,
                pOperacao.CodigoOrgao,
                pOperacao.CodigoTabela,
                pOperacao.Coeficiente,
                pOperacao.Data1Vcto,
                pOperacao.DataUltVcto,
                pOperacao.CodigoProponente,
                DateTime.Now,
                pOperacao.CodigoUsuario,

                pOperacao.TaxaCL_AM,
                pOperacao.TaxaAP_AM,
                pOperacao.TaxaNOM_AM,
                pOperacao.TaxaCET_AM,

                pOperacao.TaxaCL_AA,
                pOperacao.TaxaAP_AA,
                pOperacao.TaxaNOM_AA,
                pOperacao.TaxaCET_AA,

                pOperacao.IDTabela,
                pOperacao.ValorRefin,
                pOperacao.CodigoProduto,
                pOperacao.NumeroOperacaoConsignada,
                pOperacao.ADE,
                pOperacao.CodigoModalidade,
                TiposBack.ConverterTipoOperacaoBackOffice(pOperacao.TipoOperacaoBackOffice),
                TiposBack.ConverterTipoOperacaoBackOffice(pOperacao.TipoOperacaoBackOffice),
                pOperacao.ValorPremio,
                numeroCartao
            };

            // The operation number is passed as the argument for the {0} placeholder in the
            // message.
            if (AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACAO_INCLUIR, ref param) == 1)
            {
                throw new EBackOfficeBaseException("Número da Operação {0} já existe no BackOffice!", pOperacao.NumeroOperacao);
            }
        }

        /// <summary>
        /// Records the card authorization and commitment numbers for an existing operation number.
        /// </summary>
        public void IncluirOperacaoCartao(Operacao pOperacao)
        {
            var param = new object[] {
                pOperacao.NumeroOperacao,
                pOperacao.NumeroAutorizacao,
                pOperacao.NumeroCompromisso
            };

            // The procedure's return value is not checked, so problems surface only as exceptions
            // from ExecutarRequisicao.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACAO_CARTAO_INCLUIR, ref param);
        }

        public void IncluirOperacaoBeneficiario(DML.OperacaoBeneficiario pOperacao)
        {
            // AgenciaDV is always sent empty and TipoPagamento always 0. DataStatus is sent as is,
            // so a beneficiary read with DateTime.MinValue writes that value back. Controle is not
            // sent, although ConsultarOperacaoBeneficiarios reads it.
            var param = new object[] {
                pOperacao.NumeroOperacao,
                TiposBack.ConverterTipoBeneficiario(pOperacao.TipoBeneficiario),
                pOperacao.NomeBeneficiario,
                pOperacao.CPF_CNPJ,
                pOperacao.NumeroBanco,
                pOperacao.NumeroAgencia,
                string.Empty, // AgenciaDV
                pOperacao.NumeroConta,
                pOperacao.DigitoConta,
                TiposBack.ConverterTipoConta(pOperacao.TipoConta),
                0, // TipoPagamento
                pOperacao.Valor,
                pOperacao.DataStatus,
                pOperacao.CodigoLiberacao
            };

            // As with the other inserts, the return value is ignored.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACAO_BENEFICIARIO_INCLUIR, ref param);
        }

        public void AlterarModalidadeOperacao(string pNumeroOperacao, Int32 pCodModalidade, Int32 pCodigoUsuario)
        {
            // The timestamp sits between the operation number and the new modality code, before
            // the user code.
            var param = new object[] { pNumeroOperacao, DateTime.Now, pCodModalidade, pCodigoUsuario };
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACAO_ALTERAR_MODALIDADE, ref param);
        }

        /// <summary>
        /// Lists the operations the regularization procedure reports, with only five fields filled
        /// in each.
        /// </summary>
        public Operacoes ConsultarOperacoesRegularizar()
        {
            var resultado = new Operacoes();

            // An empty array is still passed, because ObterRegistros takes the parameter array by
            // reference.
            var param = new object[] {};
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_OPERACOES_REGULARIZAR, ref param);

            //Verifica se existem registros no dataset 
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // All five columns are read unguarded, so each must be present and the date
                // non-null in every row.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    resultado.Add(new Operacao()
                    {
                        NumeroOperacao = Convert.ToString(row["OPNROPER"]),
                        CodigoEmpregador = Convert.ToInt32(row["OPCODEMPR"]),
                        DataBase = Convert.ToDateTime(row["OPDTBASE"]),
                        LayoutConsig = Convert.ToString(row["EMLAYOUT"]),
                        IDExterno = Convert.ToString(row["OPIDEXT"])
                    });
                }
            }

            return resultado;
        }

        public void AtualizarOperacaoADEAverbConsig(string pNumeroOperacao, string pADE, string pOperAverb, string pNumeroOperConsig, string pMatricula, string pNomeCliente, string pDDD, string pFone, string pEmail, Int32 pCodigoUsuario, Int32 pCodigoEmpregador, Int32 pCodigoOrgao)
        {
            // The procedure's order differs from the method signature: user, employer and organ
            // codes plus DateTime.Now come right after the matricula, followed by DDD, phone,
            // client name and email. Reordering either list without the other sends values to the
            // wrong procedure parameters.
            var param = new object[] {  pNumeroOperacao,
                                        pADE,
                                        pOperAverb,
                                        pNumeroOperConsig,
                                        pMatricula,
                                        pCodigoUsuario,
                                        pCodigoEmpregador,
                                        pCodigoOrgao,
                                        DateTime.Now,
                                        pDDD,
                                        pFone,
                                        pNomeCliente,
                                        pEmail};
            // The return value is discarded, so the caller cannot tell from this method whether
            // any row was changed.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_OPERACOES_ALTERAR, ref param);
        }
    }
}
