/*
 * Reads and writes credit-operation records through named stored procedures, using the
 * AcessoTabelasJD helper to run them. Queries call ObterRegistros and turn each row of the first
 * returned table into Operacao, OperacaoRefin, OperacaoBeneficiario or ParcelaRefin objects, with
 * column names mapped to properties by hand. Writes and counts call ExecutarRequisicao with an
 * object array whose element order follows the procedure's parameter list. Most methods build
 * their own array and run one procedure; ConsultarOperacaoDadosRefin also runs
 * ConsultarParcelasPropostaDadosRefin once for each row it reads. The list queries return an empty
 * collection when no table or row comes back, and ConsultarOperacaoDadosBasicos returns null in
 * that case.
 */
using System;
using TELVOVIO.BPOBack.DML;
using TELVOVIO.BPOBack.DML.Exceptions;
using System.Data;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// The class declares no instance fields, only static readonly procedure names, so any number
    /// of instances can run the same calls. Its only connection to the database is through
    /// AcessoTabelasJD.
    /// </summary>
    internal class DispatcherOperacao : DispatcherBaseJD
    {
        /// <summary>
        /// Each constant holds the name of a stored procedure that is passed to AcessoTabelasJD. A
        /// method can only be changed safely if its parameter array still matches the parameters of
        /// the procedure named here.
        /// </summary>
        private readonly static String PROC_OPERACAO_CONSULTA_LISTA = "JD_SP_OPERACAO_CONSULTA_LISTA_V7";

        private readonly static String PROC_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA = "JD_SP_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA_V2";

        private readonly static String PROC_OPERACAO_CONSULTA_REFIN = "JD_SP_OPERACAO_CONSULTA_REFIN_V7";

        private readonly static String PROC_OPERACAO_CONSULTA_DADOSBASICOS = "JD_SP_OPERACAO_CONSULTA_DADOSBASICOS_V9";

        private readonly static String PROC_OPERACAO_CONSULTA_BENEFICIARIOS = "JD_SP_OPERACAO_CONSULTA_BENEFICIARIOS";

        /// <summary>
        /// Two write procedures: the first is run by AlterarVencimentoOperacao and the second by
        /// AlterarModalidadeOperacao. Both receive DateTime.Now from the application side.
        /// </summary>
        private readonly static String PROC_OPERACAO_PRORROGVCTO = "JD_SP_OPERACAO_PRORROGVCTO_V2";
        private readonly static String PROC_OPERACAO_ALTERAR_MODALIDADE = "JD_SP_OPERACAO_ALTERAR_MODALIDADE_V2";

        private readonly static String PROC_OPERACAO_INCLUIR = "JD_SP_OPERACAO_INCLUIR_V5";

        private readonly static String PROC_OPERACAO_CARTAO_INCLUIR = "JD_SP_OPERACAO_CARTAO_INCLUIR";

        private readonly static String PROC_OPERACAO_BENEFICIARIO_INCLUIR = "JD_SP_OPERACAO_BENEFICIARIO_INCLUIR";

        /// <summary>
        /// ConsultarOperacaoRisco and ConsultarOperacaoRiscoQtd both use this one procedure. They
        /// differ only in the text flag in the second parameter slot, "N" for the DataSet query and
        /// "S" for the count.
        /// </summary>
        private readonly static String PROC_OPERACAO_RISCO = "JD_SP_OPERACAO_RISCO_V3";

        /// <summary>
        /// The first procedure returns one row per renegotiated operation. The second returns the
        /// installments for one pair of contract numbers and is run once for each row the first
        /// returns.
        /// </summary>
        private readonly static String PROC_OPERACAO_REFIN_CONSULTAR = "JD_SP_OPERACAO_REFIN_CONSULTAR";
        private readonly static String PROC_OPERACAO_REFIN_PARCELAS_CONSULTAR = "JD_SP_OPERACAO_REFIN_PARCELAS_CONSULTAR";

        /// <summary>
        /// PROC_OPERACOES_REGULARIZAR takes no parameters and feeds ConsultarOperacoesRegularizar.
        /// PROC_OPERACOES_ALTERAR writes the ADE, endorsement, consigned-operation number and
        /// registration fields in AtualizarOperacaoADEAverbConsig.
        /// </summary>
        private readonly static String PROC_OPERACOES_REGULARIZAR = "JD_SP_OPERACOES_REGULARIZAR";
        private readonly static String PROC_OPERACOES_ALTERAR = "JD_SP_OPERACOES_ALTERAR_V2";

        public DispatcherOperacao() : base() { }

        #region ConsultarOperacoes
        /// <summary>
        /// Runs the list procedure with a search type, a search value and the user login, and
        /// returns one Operacao per row. Optional columns are checked for DBNull before conversion,
        /// so a null column leaves that property at its default and does not throw.
        /// </summary>
        public Operacoes ConsultarOperacoes(String pTipoBusca, String pValor, String pLoginUsuario)
        {
            // The list starts empty so the caller gets an empty collection, not null, when the
            // DataSet has no table or the table has no rows.
            Operacoes Lista = new Operacoes();

            // The order pTipoBusca, pValor, pLoginUsuario must match the procedure's parameter
            // order, because the array carries no parameter names.
            object[] parametros = new object[] { pTipoBusca, pValor, pLoginUsuario };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_CONSULTA_LISTA, ref parametros);
            // Only the first table is read. Any further tables the procedure returns are ignored.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Lista = new Operacoes();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Operacao Operacao = new Operacao();
                        // Each column below is guarded the same way. A null OPNROPER, for example,
                        // leaves NumeroOperacao as it was on a new Operacao, while
                        // Convert.ToString on DBNull would give an empty string instead.
                        if (dr["OPNROPER"] != DBNull.Value)
                        {
                            Operacao.NumeroOperacao = Convert.ToString(dr["OPNROPER"]);
                        }
                        if (dr["OPNROPEREXT"] != DBNull.Value)
                        {
                            Operacao.NumeroOperacaoExterna = Convert.ToString(dr["OPNROPEREXT"]);
                        }
                        if (dr["OPOPERCONS"] != DBNull.Value)
                        {
                            Operacao.NumeroOperacaoConsignada = Convert.ToString(dr["OPOPERCONS"]);
                        }
                        if (dr["OPNRPROP"] != DBNull.Value)
                        {
                            Operacao.NumeroProposta = Convert.ToString(dr["OPNRPROP"]);
                        }
                        if (dr["OPTPPROP"] != DBNull.Value)
                        {
                            // The database stores the proposal type as an integer, and
                            // TiposBack.ConverterTipoProposta turns it into the type used on
                            // Operacao. IncluirOperacao calls the overload that converts it back.
                            Operacao.TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(dr["OPTPPROP"]));
                        }
                        if (dr["OPDTBASE"] != DBNull.Value)
                        {
                            Operacao.DataBase = Convert.ToDateTime(dr["OPDTBASE"]);
                        }
                        if (dr["OPDT1VCTO"] != DBNull.Value)
                        {
                            Operacao.Data1Vcto = Convert.ToDateTime(dr["OPDT1VCTO"]);
                        }
                        if (dr["OPDTULTVCTO"] != DBNull.Value)
                        {
                            Operacao.DataUltVcto = Convert.ToDateTime(dr["OPDTULTVCTO"]);
                        }
                        if (dr["OPDTLIQ"] != DBNull.Value)
                        {
                            Operacao.DataLiquidacao = Convert.ToDateTime(dr["OPDTLIQ"]);
                        }
                        if (dr["OPESTORNO"] != DBNull.Value)
                        {
                            // Both "S" and "C" mark the operation as reversed here. Any other
                            // non-null value, such as "N", gives false.
                            Operacao.OperacaoEstornada = Convert.ToString(dr["OPESTORNO"]).Equals("S") || Convert.ToString(dr["OPESTORNO"]).Equals("C");
                        }
                        if (dr["OPVLRFIN"] != DBNull.Value)
                        {
                            Operacao.ValorFinanciado = Convert.ToDouble(dr["OPVLRFIN"]);
                        }
                        if (dr["OPVLRBRUTO"] != DBNull.Value)
                        {
                            Operacao.ValorBruto = Convert.ToDouble(dr["OPVLRBRUTO"]);
                        }
                        if (dr["OPVLRPARC"] != DBNull.Value)
                        {
                            Operacao.ValorParcela = Convert.ToDouble(dr["OPVLRPARC"]);
                        }
                        if (dr["OPQTDPARC"] != DBNull.Value)
                        {
                            Operacao.Prazo = Convert.ToInt32(dr["OPQTDPARC"]);
                        }
                        if (dr["OPPARCLIQ"] != DBNull.Value)
                        {
                            Operacao.QuantidadeParcelasLiquidadas = Convert.ToInt32(dr["OPPARCLIQ"]);
                        }
                        if (dr["OPCEDIDA"] != DBNull.Value)
                        {
                            // Only an exact "S" sets OperacaoCedida. A lower-case "s" or an empty
                            // string gives false.
                            Operacao.OperacaoCedida = Convert.ToString(dr["OPCEDIDA"]) == "S";
                        }

                        // Dados dos beneficios
                        if (dr["OPADE"] != DBNull.Value)
                        {
                            Operacao.ADE = Convert.ToString(dr["OPADE"]);
                        }

                        // Dados dos beneficios
                        if (dr["OPOPERAVERB"] != DBNull.Value)
                        {
                            Operacao.OperacaoAverbada = Convert.ToString(dr["OPOPERAVERB"]);
                        }

                        // Dados do Cliente
                        Operacao.Cliente = new Cliente()
                        {
                            DadosCliente = new Cliente.DadosPessoais()
                            {
                                CPF = Convert.ToString(dr["CLCPF"]),
                                NomeCliente = Convert.ToString(dr["CLNOMECLI"]),
                                Matricula = Convert.ToString(dr["CLNRBENEF"])
                            }
                        };

                        // Rows are added in the order the procedure returns them. This method
                        // neither sorts nor removes duplicates.
                        Lista.Add(Operacao);
                    }
                }
            }

            return Lista;
        }
        #endregion ConsultarOperacoes

        #region ConsultarOperacoesTipoProposta
        /// <summary>
        /// Applies the same row mapping as ConsultarOperacoes, with three differences. The third
        /// parameter is an integer proposal-type filter rather than a login. The benefit-club code
        /// and name are also mapped. ADE and OperacaoAverbada are not read.
        /// </summary>
        public Operacoes ConsultarOperacoesTipoProposta(String pTipoBusca, String pValor, Int32 pTipoProposta)
        {
            Operacoes Lista = new Operacoes();

            Object[] parametros = new Object[] { pTipoBusca, pValor, pTipoProposta };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_CONSULTA_TIPO_PROPOSTA_LISTA, ref parametros);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Lista = new Operacoes();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Operacao Operacao = new Operacao();

                        if (dr["OPNROPER"] != DBNull.Value)
                        {
                            Operacao.NumeroOperacao = Convert.ToString(dr["OPNROPER"]);
                        }
                        if (dr["OPNROPEREXT"] != DBNull.Value)
                        {
                            Operacao.NumeroOperacaoExterna = Convert.ToString(dr["OPNROPEREXT"]);
                        }
                        if (dr["OPOPERCONS"] != DBNull.Value)
                        {
                            Operacao.NumeroOperacaoConsignada = Convert.ToString(dr["OPOPERCONS"]);
                        }
                        if (dr["OPNRPROP"] != DBNull.Value)
                        {
                            Operacao.NumeroProposta = Convert.ToString(dr["OPNRPROP"]);
                        }
                        if (dr["OPTPPROP"] != DBNull.Value)
                        {
                            Operacao.TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(dr["OPTPPROP"]));
                        }
                        if (dr["OPDTBASE"] != DBNull.Value)
                        {
                            Operacao.DataBase = Convert.ToDateTime(dr["OPDTBASE"]);
                        }
                        if (dr["OPDT1VCTO"] != DBNull.Value)
                        {
                            Operacao.Data1Vcto = Convert.ToDateTime(dr["OPDT1VCTO"]);
                        }
                        if (dr["OPDTULTVCTO"] != DBNull.Value)
                        {
                            Operacao.DataUltVcto = Convert.ToDateTime(dr["OPDTULTVCTO"]);
                        }
                        if (dr["OPDTLIQ"] != DBNull.Value)
                        {
                            Operacao.DataLiquidacao = Convert.ToDateTime(dr["OPDTLIQ"]);
                        }
                        if (dr["OPESTORNO"] != DBNull.Value)
                        {
                            // Unlike ConsultarOperacoes, only "S" counts as reversed here. A row
                            // with "C" gives OperacaoEstornada false from this method but true
                            // from the other.
                            Operacao.OperacaoEstornada = Convert.ToString(dr["OPESTORNO"]) == "S";
                        }
                        if (dr["OPVLRFIN"] != DBNull.Value)
                        {
                            Operacao.ValorFinanciado = Convert.ToDouble(dr["OPVLRFIN"]);
                        }
                        if (dr["OPVLRBRUTO"] != DBNull.Value)
                        {
                            Operacao.ValorBruto = Convert.ToDouble(dr["OPVLRBRUTO"]);
                        }
                        if (dr["OPVLRPARC"] != DBNull.Value)
                        {
                            Operacao.ValorParcela = Convert.ToDouble(dr["OPVLRPARC"]);
                        }
                        if (dr["OPQTDPARC"] != DBNull.Value)
                        {
                            Operacao.Prazo = Convert.ToInt32(dr["OPQTDPARC"]);
                        }
                        if (dr["OPPARCLIQ"] != DBNull.Value)
                        {
                            Operacao.QuantidadeParcelasLiquidadas = Convert.ToInt32(dr["OPPARCLIQ"]);
                        }
                        if (dr["OPCEDIDA"] != DBNull.Value)
                        {
                            Operacao.OperacaoCedida = Convert.ToString(dr["OPCEDIDA"]) == "S";
                        }

                        // The club code is converted with Convert.ToInt32, so a non-null value
                        // must be numeric. A null column leaves CodigoClubeBeneficios at its
                        // default.
                        if (dr["OPCODCLUBEBENEFICIOS"] != DBNull.Value)
                        {
                            Operacao.CodigoClubeBeneficios = Convert.ToInt32(dr["OPCODCLUBEBENEFICIOS"]);
                        }
                        if (dr["OPNOMECLUBEBENEFICIOS"] != DBNull.Value)
                        {
                            Operacao.NomeClubeBeneficios = Convert.ToString(dr["OPNOMECLUBEBENEFICIOS"]);
                        }

                        // Dados do Cliente
                        Operacao.Cliente = new Cliente()
                        {
                            DadosCliente = new Cliente.DadosPessoais()
                            {
                                CPF = Convert.ToString(dr["CLCPF"]),
                                NomeCliente = Convert.ToString(dr["CLNOMECLI"]),
                                Matricula = Convert.ToString(dr["CLNRBENEF"])
                            }
                        };

                        Lista.Add(Operacao);
                    }
                }
            }

            return Lista;
        }
        #endregion ConsultarOperacoesTipoProposta

        #region ConsultarOperacoesRefin
        /// <summary>
        /// Lists a client's operations for refinancing, filtered by employer code, CPF and
        /// registration number, and returns one OperacaoRefin per row.
        /// </summary>
        public OperacoesRefin ConsultarOperacoesRefin(Int32 pCodigoEmpregador, String pCPF, String pMatricula)
        {
            OperacoesRefin Lista = new OperacoesRefin();

            Object[] parametros = new Object[] { pCodigoEmpregador, pCPF, pMatricula };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_CONSULTA_REFIN, ref parametros);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Lista.Add(new OperacaoRefin
                        {
                            CPF = Convert.ToString(dr["CLCPF"]),
                            CodigoCliente = Convert.ToString(dr["OPCODCLI"]),
                            Matricula = Convert.ToString(dr["CLNRBENEF"]),
                            CodigoEmpregador = Convert.ToInt32(dr["OPCODEMPR"]),
                            CodigoOrgao = Convert.ToInt32(dr["OPCODORGAO"]),
                            CodigoPromotora = Convert.ToInt32(dr["OPCODPROM"]),
                            NumeroOperacao = Convert.ToString(dr["OPNROPER"]),
                            ValorParcela = Convert.ToDouble(dr["OPVLRPARC"]),
                            DataBase = Convert.ToDateTime(dr["OPDTBASE"]),
                            DataUltimoVencimento = Convert.ToDateTime(dr["OPDTULTVCTO"]),
                            QuantidadeDeParcelas = Convert.ToInt32(dr["OPQTDPARC"]),
                            ParcelasPagas = Convert.ToInt32(dr["OPPARCLIQ"]),
                            ParcelasEmAberto = Convert.ToInt32(dr["OPQTDPARC"]) - Convert.ToInt32(dr["OPPARCLIQ"]),
                            PermiteRefinanciamento = true,
                            Observacao = String.Empty,
                            IDExterno = Convert.ToString(dr["OPIDEXT"]),
                            CodigoBanco = String.Empty,
                            SaldoOperacao = 0
                        });
                    }
                }
            }

            // When no table or row comes back, the list built at the top is returned empty.
            return Lista;
        }
        #endregion ConsultarOperacoesRefin

        #region ConsultarOperacao
        /// <summary>
        /// Loads the full set of basic data for one operation number, including rates, amounts,
        /// organisational codes and modality, and returns null when the procedure returns no row.
        /// </summary>
        public Operacao ConsultarOperacaoDadosBasicos(String pNumeroOperacao)
        {
            // The result stays null unless a row is read, so callers must check for null before
            // using it.
            Operacao Operacao = null;

            object[] parametros = new object[] { pNumeroOperacao };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_CONSULTA_DADOSBASICOS, ref parametros);

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Every row replaces Operacao, so if the procedure returned several rows for
                    // one number, only the last one would be returned.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Operacao = new Operacao()
                        {
                            NumeroOperacao = Convert.ToString(dr["OPNROPER"]),
                            NumeroOperacaoExterna = Convert.ToString(dr["OPNROPEREXT"]),
                            TipoOperacaoBackOffice = TiposBack.ConverterTipoOperacaoBackOffice(Convert.ToInt32(dr["OPCODBACK"])),
                            NumeroProposta = Convert.ToString(dr["OPNRPROP"]),
                            TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(dr["OPTPPROP"])),
                            TipoPropostaDescricao = TiposBack.ConverterDescricaoTipoProposta(TiposBack.ConverterTipoProposta(Convert.ToInt32(dr["OPTPPROP"]))),
                            CodigoCliente = Convert.ToInt32(dr["OPCODCLI"]),
                            DataBase = Convert.ToDateTime(dr["OPDTBASE"]),
                            Data1Vcto = Convert.ToDateTime(dr["OPDT1VCTO"]),
                            DataUltVcto = Convert.ToDateTime(dr["OPDTULTVCTO"]),
                            DataLiquidacao = Convert.ToDateTime(dr["OPDTLIQ"]),
                            OperacaoEstornada = Convert.ToString(dr["OPESTORNO"]).Equals("S") || Convert.ToString(dr["OPESTORNO"]).Equals("C"),
                            DataDeIntegracao = Convert.ToDateTime(dr["OPDTINT"]),
                            ValorSolicitado = Convert.ToDouble(dr["OPVLRSOL"]),
                            ValorIOF = Convert.ToDouble(dr["OPVLRIOF"]),
                            ValorFinanciado = Convert.ToDouble(dr["OPVLRFIN"]),
                            Prazo = Convert.ToInt32(dr["OPQTDPARC"]),
                            ValorParcela = Convert.ToDouble(dr["OPVLRPARC"]),
                            ValorBruto = Convert.ToDouble(dr["OPVLRBRUTO"]),
                            ValorLiquido = Convert.ToDouble(dr["OPVLRLIQ"]),
                            ValorCompra = Convert.ToDouble(dr["OPVLRCOMPRA"]),
                            ValorRefin = Convert.ToDouble(dr["OPVLRREFIN"]),
                            ValorDespesas = Convert.ToDouble(dr["OPVLRDSP"]),
                            ValorTC = Convert.ToDouble(dr["OPVLRTC"]),
                            ValorComissao = Convert.ToDouble(dr["OPVLRCMSS"]),
                            CodigoMatriz = Convert.ToInt32(dr["OPCODMAT"]),
                            CodigoPromotora = Convert.ToInt32(dr["OPCODPROM"]),
                            CodigoGerente = Convert.ToInt32(dr["OPCODGER"]),
                            CodigoOperador = Convert.ToInt32(dr["OPCODOPE"]),
                            CodigoLoja = Convert.ToInt32(dr["OPCODLOJA"]),
                            CodigoEmpregador = Convert.ToInt32(dr["OPCODEMPR"]),
                            CodigoOrgao = Convert.ToInt32(dr["OPCODORGAO"]),
                            LayoutConsig = Convert.ToString(dr["EMLAYOUT"]),
                            CodigoTabela = Convert.ToString(dr["OPTABELA"]),
                            IDTabela = Convert.ToInt32(dr["OPIDTABFIN"]),
                            QuantidadeParcelasLiquidadas = Convert.ToInt32(dr["OPPARCLIQ"]),
                            CodigoModalidade = Convert.ToInt32(dr["OPCODMDOP"]),
                            NomeModalidade = Convert.ToString(dr["MODALIDADEDESCR"]),
                            CodigoProduto = Convert.ToInt32(dr["OPCODPRD"]),
                            UsuarioDigitador = Convert.ToInt32(dr["OPUSUCAD"]),
                            NomeUsuarioDigitador = Convert.ToString(dr["NOMEUSUCAD"]),
                            IDFormalizacao = Convert.ToString(dr["OPIDFORMALIZACAO"]),
                            TaxaAP_AM = Convert.ToDouble(dr["OPTXAPAM"]),
                            TaxaAP_AA = Convert.ToDouble(dr["OPTXAPAA"]),
                            TaxaCL_AM = Convert.ToDouble(dr["OPTXCLAM"]),
                            TaxaCL_AA = Convert.ToDouble(dr["OPTXCLAA"]),
                            TaxaNOM_AM = Convert.ToDouble(dr["OPTXNOMAM"]),
                            TaxaNOM_AA = Convert.ToDouble(dr["OPTXNOMAA"]),
                            TaxaCET_AM = Convert.ToDouble(dr["OPTXCETAM"]),
                            TaxaCET_AA = Convert.ToDouble(dr["OPTXCETAA"]),
                            OperacaoCedida = Convert.ToString(dr["OPCEDIDA"]) == "S",
                            // Dados dos beneficios
                            ADE = Convert.ToString(dr["OPADE"]),
                            // Dados dos beneficios
                            OperacaoAverbada = Convert.ToString(dr["OPOPERAVERB"]),
                            NumeroOperacaoConsignada = Convert.ToString(dr["OPOPERCONS"]),
                            Cliente = new Cliente()
                            {
                                DadosCliente = new Cliente.DadosPessoais()
                                {
                                    CPF = Convert.ToString(dr["CLCPF"]),
                                    NomeCliente = Convert.ToString(dr["CLNOMECLI"]),
                                    Matricula = Convert.ToString(dr["CLNRBENEF"])
                                }
                            }
                        };
                    }
                }
            }

            // This is either the operation built from the last row or null. Every column is
            // converted without a DBNull check, so a null numeric or date column makes the call
            // throw instead of returning.
            return Operacao;
        }
        #endregion ConsultarOperacao

        #region ConsultarOperacaoBeneficiarios
        /// <summary>
        /// Returns the beneficiaries of one operation, each with a bank account, amount and release
        /// code. Two type columns go through TiposBack converters: one read as text and one as an
        /// integer.
        /// </summary>
        public OperacaoBenecifiarios ConsultarOperacaoBeneficiarios(String pNumeroOperacao)
        {
            OperacaoBenecifiarios Lista = new OperacaoBenecifiarios();

            Object[] parametros = new Object[] { pNumeroOperacao };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_CONSULTA_BENEFICIARIOS, ref parametros);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // The beneficiary type is read as a string and the account type as an
                        // integer before conversion. IncluirOperacaoBeneficiario writes both back
                        // through the reverse TiposBack overloads.
                        Lista.Add(new OperacaoBeneficiario
                        {
                            NumeroOperacao = Convert.ToString(dr["OBNROPER"]),
                            Controle = Convert.ToInt32(dr["OBCNTRL"]),
                            TipoBeneficiario = TiposBack.ConverterTipoBeneficiario(Convert.ToString(dr["OBTPBNF"])),
                            NomeBeneficiario = Convert.ToString(dr["OBNOMEBNF"]),
                            CPF_CNPJ = Convert.ToString(dr["OBCGC"]),
                            NumeroBanco = Convert.ToString(dr["OBNRBCO"]),
                            NumeroAgencia = Convert.ToString(dr["OBNRAGE"]),
                            NumeroConta = Convert.ToString(dr["OBNRCC"]),
                            DigitoConta = Convert.ToString(dr["OBDVCC"]),
                            TipoConta = TiposBack.ConverterTipoConta(Convert.ToInt32(dr["OBTPCONTA"])),
                            Valor = Convert.ToDouble(dr["OBVALOR"]),
                            CodigoLiberacao = Convert.ToInt32(dr["OBCODLIB"]),
                            DescricaoLiberacao = Convert.ToString(dr["DSCLIB"])
                        }
                        );
                    }
                }
            }

            return Lista;
        }
        #endregion ConsultarOperacaoBeneficiarios

        #region ConsultarOperacaoDadosRefin
        /// <summary>
        /// Loads the refinancing rows of one operation. For each row it also loads that row's
        /// installments, so an operation with three renegotiated rows makes four procedure calls in
        /// all.
        /// </summary>
        public OperacoesRefin ConsultarOperacaoDadosRefin(String pNumeroOperacao)
        {
            Object[] parametros = new Object[] {
                pNumeroOperacao
            };

            // The procedure runs before the list is created. If ObterRegistros throws, no object
            // is built.
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_REFIN_CONSULTAR, ref parametros);
            OperacoesRefin Lista = new OperacoesRefin();

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        OperacaoRefin Operacao = new OperacaoRefin();
                        Operacao.NumeroOperacao = Convert.ToString(dr["ORNROPER"]);
                        Operacao.NumeroOperacaoRenegociada = Convert.ToString(dr["ORNROPERRENEG"]);
                        Operacao.CodigoCliente = Convert.ToString(dr["ORCODCLI"]);
                        Operacao.CPF = Convert.ToString(dr["ORCPF"]);
                        Operacao.Matricula = Convert.ToString(dr["ORMATRICULA"]);
                        Operacao.SaldoOperacao = Convert.ToDouble(dr["ORSALDO"]);
                        Operacao.ValorParcela = Convert.ToDouble(dr["ORVLRPARC"]);
                        Operacao.QuantidadeDeParcelas = Convert.ToInt32(dr["ORQTDPARC"]);
                        Operacao.QuantidadeParcelasAVencer = Convert.ToInt32(dr["ORQTDPARCAVN"]);
                        Operacao.QuantidadeParcelasVencidas = Convert.ToInt32(dr["ORQTDPARCVCD"]);
                        // ParcelasEmAberto comes straight from ORQTDPARCAB. It is not computed
                        // here, unlike ConsultarOperacoesRefin, which subtracts paid installments
                        // from the total.
                        Operacao.ParcelasEmAberto = Convert.ToInt32(dr["ORQTDPARCAB"]);
                        // The installment lookup uses the method argument pNumeroOperacao together
                        // with this row's renegotiated number, not the ORNROPER value just read.
                        // Each row therefore gets the installments for its own pair of contract
                        // numbers.
                        Operacao.ParcelasRefinanciadas = ConsultarParcelasPropostaDadosRefin(pNumeroOperacao, Operacao.NumeroOperacaoRenegociada);

                        Lista.Add(Operacao);
                    }
                }
            }

            return Lista;
        }
        #endregion ConsultarOperacaoDadosRefin

        #region ConsultarParcelasPropostaDadosRefin
        /// <summary>
        /// Returns the installments linked to one original contract and one renegotiated contract.
        /// ConsultarOperacaoDadosRefin calls it for every row, and callers may also use it
        /// directly.
        /// </summary>
        public ParcelasRefin ConsultarParcelasPropostaDadosRefin(String pNumeroContrato, String pNumeroContratoRenegociado)
        {
            Object[] parametros = new Object[] { pNumeroContrato, pNumeroContratoRenegociado };

            // Both numbers are passed in this order, original and then renegotiated, and an empty
            // result gives an empty ParcelasRefin.
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_REFIN_PARCELAS_CONSULTAR, ref parametros);
            ParcelasRefin Lista = new ParcelasRefin();

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        ParcelaRefin Parcela = new ParcelaRefin();
                        Parcela.NumeroOperacao = Convert.ToString(dr["ORPNROPER"]);
                        Parcela.NumeroOperacaoRenegociada = Convert.ToString(dr["ORPNROPERRENEG"]);
                        Parcela.NumeroParcela = Convert.ToInt32(dr["ORPNRPARC"]);
                        Parcela.ValorParcela = Convert.ToDouble(dr["ORPVLRPARC"]);
                        Parcela.SaldoParcela = Convert.ToDouble(dr["ORPSLDPARC"]);
                        // ORPDTVCTO is converted without a DBNull check, so every installment row
                        // must carry a due date or the call throws.
                        Parcela.DataDeVencimento = Convert.ToDateTime(dr["ORPDTVCTO"]);
                        Parcela.ValorConfirmado = Convert.ToDouble(dr["ORPVLRCONF"]);

                        Lista.Add(Parcela);
                    }
                }
            }

            return Lista;
        }
        #endregion ConsultarParcelasPropostaDadosRefin

        #region ConsultarOperacaoRisco
        /// <summary>
        /// Runs the risk query with no base date, through the overload below, which turns the
        /// missing date into DBNull.Value.
        /// </summary>
        public DataSet ConsultarOperacaoRisco(String pCpf)
        {
            return ConsultarOperacaoRisco(pCpf, null);
        }

        /// <summary>
        /// Returns the risk procedure's DataSet unchanged for the given CPF, optionally limited by
        /// a base date. Callers read the tables and columns themselves.
        /// </summary>
        public DataSet ConsultarOperacaoRisco(String pCpf, DateTime? pDataBase)
        {
            // A nullable date that has no value is replaced with DBNull.Value, so the procedure
            // receives a database null rather than a CLR null.
            Object oDataBase = DBNull.Value;

            if (pDataBase.HasValue)
            {
                oDataBase = pDataBase.Value;
            }

            // The flag "N" and the trailing 0 are constants. The flag selects the row-returning
            // form of the procedure, and the 0 fills the slot that ConsultarOperacaoRiscoQtd reads
            // back as a count.
            Object[] parametros = new Object[]
            {
                pCpf,
                "N",
                oDataBase,
                0
            };

            // The DataSet is returned as it comes from ObterRegistros, with no check on the table
            // count.
            return AcessoTabelasJD.ObterRegistros(PROC_OPERACAO_RISCO, ref parametros);
        }
        #endregion ConsultarOperacaoRisco

        #region ConsultarOperacaoRiscoQtd
        /// <summary>
        /// Counts risk records for a CPF with no base date, through the overload below.
        /// </summary>
        public Int32 ConsultarOperacaoRiscoQtd(String pCpf)
        {
            return ConsultarOperacaoRiscoQtd(pCpf, null);
        }

        /// <summary>
        /// Runs the same risk procedure with the flag "S" and returns the integer that
        /// ExecutarRequisicao leaves in the last slot of the array.
        /// </summary>
        public Int32 ConsultarOperacaoRiscoQtd(String pCpf, DateTime? pDataBase)
        {
            // pDataBase goes into the array as it is, so a missing date is passed as a CLR null.
            // The DataSet overload substitutes DBNull.Value instead.
            Object[] request = new Object[] {
                    pCpf,
                    "S",
                    pDataBase,
                    0
                };

            // The array is passed by ref so the call can write output values back into it. The
            // return value of ExecutarRequisicao is not used here.
            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACAO_RISCO, ref request);
            // The last element starts as 0. If the call writes nothing back, the method returns 0,
            // and if it writes 7, the result is 7.
            return Convert.ToInt32(request[request.Length - 1]);
        }
        #endregion ConsultarOperacaoRiscoQtd

        #region AlterarVencimentoOperacao
        /// <summary>
        /// Changes the first and last due dates of an operation and records the new monthly rates,
        /// the acting user and the time of the change in one procedure call.
        /// </summary>
        public void AlterarVencimentoOperacao(String pNumeroOperacao, double pTaxaAP_am, double pTaxaNOM_am, double pTaxaCET_am, DateTime pDt1Vcto, DateTime pDtUltVcto, Int32 pCodigoUsuario)
        {
            // DateTime.Now is taken on the application server at the moment of the call and passed
            // as the change timestamp, second in the array.
            Object[] parametros = new Object[] {
                pNumeroOperacao,
                DateTime.Now,
                pCodigoUsuario,
                pTaxaAP_am,
                pTaxaNOM_am,
                pTaxaCET_am,
                pDt1Vcto,
                pDtUltVcto
            };

            // The return value is ignored, so this method reports no outcome apart from exceptions
            // thrown by the call.
            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACAO_PRORROGVCTO, ref parametros);
        }
        #endregion AlterarVencimentoOperacao

        #region IncluirOperacao

        /// <summary>
        /// Inserts a new operation from a filled Operacao. Enum fields are turned into their stored
        /// codes through TiposBack, and the method throws when the procedure reports that the
        /// number already exists.
        /// </summary>
        public void IncluirOperacao(Operacao pOperacao)
        {
            // A null card number is normalised to String.Empty, so the last parameter is never a
            // CLR null. A non-empty number passes through unchanged.
            String NumeroCartao = String.IsNullOrEmpty(pOperacao.NumeroCartao) ? String.Empty : pOperacao.NumeroCartao;

            // The element order follows the procedure's parameter list, so a new value must go in
            // the matching position. ConverterTipoOperacaoBackOffice fills two consecutive slots
            // with the same code, and DateTime.Now is the registration time.
            object[] parametros = new object[] {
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
                pOperacao.ValorPremio, // OPVLRPRM
                NumeroCartao // OPNROCRD
            };
            // A return value of 1 from ExecutarRequisicao is read as a duplicate operation number.
            // Any other value counts as success, and nothing is returned.
            if (AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACAO_INCLUIR, ref parametros) == 1)
            {
                // The {0} placeholder in the message receives pOperacao.NumeroOperacao, passed as
                // the second argument of EBackOfficeBaseException.
                throw new EBackOfficeBaseException("Número da Operação {0} já existe no BackOffice!", pOperacao.NumeroOperacao);
            }
        }

        #endregion IncluirOperacao

        #region IncluirOperacaoCartao

        /// <summary>
        /// Records the authorisation and commitment numbers of a card operation against its
        /// operation number. The return value of the procedure is not checked.
        /// </summary>
        public void IncluirOperacaoCartao(Operacao pOperacao)
        {
            object[] parametros = new object[] {
                pOperacao.NumeroOperacao,
                pOperacao.NumeroAutorizacao,
                pOperacao.NumeroCompromisso
            };
            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACAO_CARTAO_INCLUIR, ref parametros);
        }
        #endregion IncluirOperacaoCartao

        #region IncluirOperacao Beneficiario

        /// <summary>
        /// Inserts one beneficiary for an operation, converting the beneficiary type and account
        /// type back into their stored codes through TiposBack.
        /// </summary>
        public void IncluirOperacaoBeneficiario(OperacaoBeneficiario pOperacao)
        {
            // The agency check digit is always sent as String.Empty and the sequence as 0, because
            // OperacaoBeneficiario supplies no value for either slot.
            object[] parametros = new object[] {
                //p_OBNROPER
                pOperacao.NumeroOperacao,
                //p_OBTPBNF
                TiposBack.ConverterTipoBeneficiario(pOperacao.TipoBeneficiario),
                //p_OBNOMEBNF
                pOperacao.NomeBeneficiario,
                //p_OBCGC
                pOperacao.CPF_CNPJ,
                //p_OBNRBCO
                pOperacao.NumeroBanco,
                //p_OBNRAGE
                pOperacao.NumeroAgencia,
                //p_OBDVAGE
                String.Empty,
                //p_OBNRCC
                pOperacao.NumeroConta,
                //p_OBDVCC
                pOperacao.DigitoConta,
                //p_OBTPCONTA
                TiposBack.ConverterTipoConta(pOperacao.TipoConta),
                //p_OBSEQ
                0,
                //p_OBVALOR
                pOperacao.Valor,
                //p_OSDTADD
                pOperacao.DataStatus,
                // OBCODLIB
                pOperacao.CodigoLiberacao
            };
            // Like the other write methods apart from IncluirOperacao, this ignores the value
            // returned by ExecutarRequisicao.
            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACAO_BENEFICIARIO_INCLUIR, ref parametros);
        }
        #endregion IncluirOperacao Beneficiario

        #region AlterarModalidadeOperacao
        /// <summary>
        /// Sets a new modality code on an operation, recording the user and the change time taken
        /// from DateTime.Now.
        /// </summary>
        public void AlterarModalidadeOperacao(String pNumeroOperacao, Int32 pCodModalidade, Int32 pCodigoUsuario)
        {
            Object[] parametros = new Object[] {
                pNumeroOperacao,
                DateTime.Now,
                pCodModalidade,
                pCodigoUsuario
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACAO_ALTERAR_MODALIDADE, ref parametros);
        }
        #endregion AlterarModalidadeOperacao

        #region ConsultarOperacoesRegularizar
        /// <summary>
        /// Lists operations returned by the regularisation procedure, which takes no parameters.
        /// Only five fields of each Operacao are filled.
        /// </summary>
        public Operacoes ConsultarOperacoesRegularizar()
        {
            Operacoes Lista = new Operacoes();

            // An empty array is still needed, because ObterRegistros takes the parameters by ref.
            Object[] parametros = new Object[] { };
            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_OPERACOES_REGULARIZAR, ref parametros);

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only the number, employer code, base date, layout and external ID are
                        // set, so every other Operacao property keeps its default. EMLAYOUT is
                        // read here for the employer's consignment layout, as in
                        // ConsultarOperacaoDadosBasicos.
                        Lista.Add(new Operacao
                        {
                            NumeroOperacao = Convert.ToString(dr["OPNROPER"]),
                            CodigoEmpregador = Convert.ToInt32(dr["OPCODEMPR"]),
                            DataBase = Convert.ToDateTime(dr["OPDTBASE"]),
                            LayoutConsig = Convert.ToString(dr["EMLAYOUT"]),
                            IDExterno = Convert.ToString(dr["OPIDEXT"])
                        });
                    }
                }
            }

            return Lista;
        }
        #endregion ConsultarOperacoesRegularizar

        #region AtualizarOperacaoADEAverbConsig
        /// <summary>
        /// Updates the ADE, endorsement, consigned-operation number and registration number of an
        /// operation, together with the user and the time of the change, through one procedure
        /// call.
        /// </summary>
        public void AtualizarOperacaoADEAverbConsig(String pNumeroOperacao, String pADE, String pOperAverb, String pNumeroOperConsig, String pMatricula, Int32 pCodigoUsuario)
        {
            // DateTime.Now is the last element, after the user code. This order differs from the
            // other write methods, where the timestamp comes right after the operation number.
            Object[] parametros = new Object[]
                {
                    pNumeroOperacao,
                    pADE,
                    pOperAverb,
                    pNumeroOperConsig,
                    pMatricula,
                    pCodigoUsuario,
                    DateTime.Now
                };

            AcessoTabelasJD.ExecutarRequisicao(PROC_OPERACOES_ALTERAR, ref parametros);
        }
        #endregion AtualizarOperacaoADEAverbConsig
    }
}
