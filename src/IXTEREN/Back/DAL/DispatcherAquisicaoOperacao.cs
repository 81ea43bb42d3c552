/*
 * Stores and reads back operations acquired from an imported file, together with their
 * installments, through stored procedures called with positional parameter arrays. An insert first
 * normalizes the caller's object in place, then writes one operation row, then makes one call per
 * installment keyed by file ID, line and trimmed operation number. Reading a batch loads every
 * operation of a file and, for each one, runs a second query for its installments, so a file with
 * N operations costs N+1 procedure calls. AtualizarAquisicaoOperacao writes a processing status
 * and note back for a single line.
 */
using IXTEREN.Back.DML;
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.DAL
{
    class DispatcherAquisicaoOperacao : DispatcherBaseJD
    {
        #region Constantes

        /// <summary>
        /// The insert array below must line up value by value with the parameter list of the
        /// procedure named here, because values are passed by position and not by name.
        /// </summary>
        private const string PROC_AQUISICAO_OPERACAO_INCLUIR = "JD_SP_AQUISICAO_OPERACAO_INCLUIR_V7";
        private const string PROC_AQUISICAO_PARCELAS_INCLUIR = "IXTEREN_SP_AQUISICAO_PARCELAS_INCLUIR_V1";
        private const string PROC_AQUISICAO_OPERACAO_CONSULTAR = "JD_SP_AQUISICAO_OPERACAO_CONSULTAR_V6";
        private const string PROC_AQUISICAO_PARCELAS_CONSULTAR = "JD_SP_AQUISICAO_PARCELAS_CONSULTAR";
        private const string PROC_AQUISICAO_OPERACAO_ATUALIZAR = "JD_SP_AQUISICAO_OPERACAO_ATUALIZAR";

        #endregion


        #region Métodos

        /// <summary>
        /// Requires pAquisicaoOperacao, its DadosCliente and its NumeroOperacao to be non-null: the
        /// checks below dereference DadosCliente, and NumeroOperacao.Trim() is called. The checks
        /// write back into the caller's object, so after the call a whitespace-only CPF such as "
        /// " also reads as "" to the caller.
        /// </summary>
        public void IncluirAquisicaoOperacao( AquisicaoOperacao pAquisicaoOperacao)
        {
            //Evitar resultado com dados nulos
            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.CPF))
                pAquisicaoOperacao.DadosCliente.CPF = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Matricula))
                pAquisicaoOperacao.DadosCliente.Matricula = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Nome))
                pAquisicaoOperacao.DadosCliente.Nome = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.RG))
                pAquisicaoOperacao.DadosCliente.RG = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.OrgaoEmissor))
                pAquisicaoOperacao.DadosCliente.OrgaoEmissor = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.UFRG))
                pAquisicaoOperacao.DadosCliente.UFRG = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Naturalidade))
                pAquisicaoOperacao.DadosCliente.Naturalidade = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.NaturalidadeUF))
                pAquisicaoOperacao.DadosCliente.NaturalidadeUF = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.NomeMae))
                pAquisicaoOperacao.DadosCliente.NomeMae = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Banco))
                pAquisicaoOperacao.DadosCliente.Banco = string.Empty;

            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Agencia))
                pAquisicaoOperacao.DadosCliente.Agencia = string.Empty;

            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Conta))
                pAquisicaoOperacao.DadosCliente.Conta = string.Empty;

            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.DVConta))
                pAquisicaoOperacao.DadosCliente.DVConta = string.Empty;

            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Email))
                pAquisicaoOperacao.DadosCliente.Email = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Email))
                pAquisicaoOperacao.DadosCliente.Email = string.Empty;
                            
            // A missing address is replaced with a new Endereco. This lets the field checks below
            // and the address entries in the array read its members without a null reference.
            if (pAquisicaoOperacao.DadosCliente.Endereco == null)
                pAquisicaoOperacao.DadosCliente.Endereco = new Endereco();

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.CEP))
                pAquisicaoOperacao.DadosCliente.Endereco.CEP = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Logradouro))
                pAquisicaoOperacao.DadosCliente.Endereco.Logradouro = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Numero))
                pAquisicaoOperacao.DadosCliente.Endereco.Numero = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Complemento))
                pAquisicaoOperacao.DadosCliente.Endereco.Complemento = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Bairro))
                pAquisicaoOperacao.DadosCliente.Endereco.Bairro = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Cidade))
                pAquisicaoOperacao.DadosCliente.Endereco.Cidade = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.UF))
                pAquisicaoOperacao.DadosCliente.Endereco.UF = string.Empty;

            // External user code, correspondent name, external ID and card number get the same
            // blank-to-empty treatment as the client fields.
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.CodigoUsuarioExterno))
                pAquisicaoOperacao.CodigoUsuarioExterno = string.Empty;

            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.CorbanNome))
                pAquisicaoOperacao.CorbanNome = string.Empty;
            
            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.IDExterno))
                pAquisicaoOperacao.IDExterno = string.Empty;

            if (string.IsNullOrWhiteSpace(pAquisicaoOperacao.NumeroCartao))
                pAquisicaoOperacao.NumeroCartao = string.Empty;

            // An unset proposal type is stored as Nova, so the int cast in the array never sends
            // the NaoDefinido value.
            if (pAquisicaoOperacao.TipoProposta == TiposBack.TipoProposta.NaoDefinido)
                pAquisicaoOperacao.TipoProposta = TiposBack.TipoProposta.Nova;
            
            // Values are positional and follow the trailing comments. Birth and issue dates equal
            // to DateTime.MinValue are replaced by the fixed date parsed from "02-02-2079". Sex
            // and marital status pass through TiposBack converters, and the proposal type is cast
            // to int.
            object[] parameters = {
					pAquisicaoOperacao.IDArquivo, //PIDARQ 
					pAquisicaoOperacao.NumeroLinha, //PNRLINHA
					pAquisicaoOperacao.DadosCliente.CPF, //PCPF
					pAquisicaoOperacao.DadosCliente.Matricula, //PMATR
					pAquisicaoOperacao.DadosCliente.Nome, //PNOMECLI
                    pAquisicaoOperacao.DadosCliente.DataDeNascimento == DateTime.MinValue ? Convert.ToDateTime("02-02-2079") : pAquisicaoOperacao.DadosCliente.DataDeNascimento,
					pAquisicaoOperacao.DadosCliente.RG, //PRG
					pAquisicaoOperacao.DadosCliente.DataEmissao == DateTime.MinValue ? Convert.ToDateTime("02-02-2079") : pAquisicaoOperacao.DadosCliente.DataEmissao,
					pAquisicaoOperacao.DadosCliente.OrgaoEmissor, //PORGEMI
					pAquisicaoOperacao.DadosCliente.UFRG, //PUFEMI
					pAquisicaoOperacao.DadosCliente.Naturalidade, //PNATUCID
					pAquisicaoOperacao.DadosCliente.NaturalidadeUF, //PNATUUF
                    TiposBack.ConverterSexo(pAquisicaoOperacao.DadosCliente.Sexo ),
                    TiposBack.ConverterEstadoCivil(pAquisicaoOperacao.DadosCliente.EstadoCivil),
                    pAquisicaoOperacao.DadosCliente.NomeMae, //PNOMEMAE
					pAquisicaoOperacao.DadosCliente.Renda, //PRENDA
					pAquisicaoOperacao.DadosCliente.Banco, //PBANCO
					pAquisicaoOperacao.DadosCliente.Agencia, //PAGENCIA
					pAquisicaoOperacao.DadosCliente.Conta, //PCONTA
					pAquisicaoOperacao.DadosCliente.DVConta, //PDVCONTA
					pAquisicaoOperacao.DadosCliente.Email, //PEMAIL
					pAquisicaoOperacao.DadosCliente.Endereco.CEP, //PCEP
					pAquisicaoOperacao.DadosCliente.Endereco.Logradouro, //PEND
					pAquisicaoOperacao.DadosCliente.Endereco.Numero, //PNREND
					pAquisicaoOperacao.DadosCliente.Endereco.Complemento, //PCMPLTO
					pAquisicaoOperacao.DadosCliente.Endereco.Bairro, //PBAIRRO
					pAquisicaoOperacao.DadosCliente.Endereco.Cidade, //PCIDADE
					pAquisicaoOperacao.DadosCliente.Endereco.UF, //PUF
                    pAquisicaoOperacao.NumeroOperacao.Trim(), //PNROPER
					pAquisicaoOperacao.DataBase, //PDTBASE
					pAquisicaoOperacao.TaxaCL, //PTXCLAM
					pAquisicaoOperacao.Prazo,//PQTDPARC
					pAquisicaoOperacao.Data1Vcto, //PDT1VCTO
					pAquisicaoOperacao.ValorFinanciado, //PVLRFIN
					pAquisicaoOperacao.ValorLiquidoCliente, //PVLRLIQ
					pAquisicaoOperacao.ValorIOF, //PVLRIOF
					pAquisicaoOperacao.ValorTC, //PVLRTC
					pAquisicaoOperacao.ValorParcela, //PVLRPARC
					pAquisicaoOperacao.CodigoProduto, //PCODPROD
					pAquisicaoOperacao.CodigoLoja, //PCODLOJA
					pAquisicaoOperacao.CodigoEmpregador, //PCODEMPR
					pAquisicaoOperacao.CodigoOrgao, //PCODORGAO
					pAquisicaoOperacao.NumeroAutorizacao, //PNRAUTORIZ
					pAquisicaoOperacao.NumeroCompromisso, //PNR_COMPROMISSO
                    (int)pAquisicaoOperacao.TipoProposta, //PTPPROP
					pAquisicaoOperacao.CodigoModalidade, //PCODMD
					pAquisicaoOperacao.CodigoUsuarioExterno, //PCODUSUEXTERNO
					pAquisicaoOperacao.CorbanNome, //PNOMECORBAN
					pAquisicaoOperacao.IDExterno, //PIDEXTERNO
					pAquisicaoOperacao.NumeroCartao //PNRCARTAO
			};

            // The array is replaced by whatever TratarValoresNulos returns before execution; the
            // same step is repeated for each installment array.
            parameters = DispatcherBaseJD.TratarValoresNulos(parameters);

            // The operation row is written before any installment. If this call throws, no
            // installment call is made.
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_AQUISICAO_OPERACAO_INCLUIR, ref parameters);

            // A null or empty Parcelas list skips the loop, so the operation is stored with no
            // installment rows.
            if (pAquisicaoOperacao.Parcelas != null && pAquisicaoOperacao.Parcelas.Count > 0)
            {
                foreach (AquisicaoParcelas parcela in pAquisicaoOperacao.Parcelas)
                {
                    // As in the operation insert, the operation number here is trimmed, so
                    // surrounding spaces do not reach this procedure.
                    parameters = new object[] { pAquisicaoOperacao.IDArquivo,
                                                parcela.NumeroLinha,
                                                pAquisicaoOperacao.NumeroOperacao.Trim(),
                                                parcela.NumeroParcela,
                                                parcela.DataVencimento,
                                                parcela.ValorParcela };

                    // Each installment array pairs the operation's file ID with the installment's
                    // own line number, not the operation's line.
                    parameters = DispatcherBaseJD.TratarValoresNulos(parameters);

                    // One procedure call per installment, made in list order.
                    AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_AQUISICAO_PARCELAS_INCLUIR, ref parameters);
                }
            }
        }
        /// <summary>
        /// Sends five values: file ID, line number, the operation number exactly as received (the
        /// insert trims it), the status converted by TiposBack, and the note.
        /// </summary>
        public void AtualizarAquisicaoOperacao(int pIdArquivo, int pNrLinha, string pNumeroOperacao, TiposBack.StatusProcessamento pStatusProcessamento, string pObservacao)
        {
            object[] parameters = { pIdArquivo, 
                                   pNrLinha,
                                   pNumeroOperacao,
                                   TiposBack.ConverterStatusProcessamento(pStatusProcessamento),
                                   pObservacao
                                 };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_AQUISICAO_OPERACAO_ATUALIZAR, ref parameters);
            
        }
        #endregion

        #region Métodos de Retorno de Lote

        /// <summary>
        /// Loads every operation of one file and attaches its installments. An empty result table
        /// gives an empty collection.
        /// </summary>
        public AquisicaoOperacoes ConsultarAquisicaoLote(int pIdArquivo)
        {
            #region codigo

            object[] parameters = { pIdArquivo };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_AQUISICAO_OPERACAO_CONSULTAR, ref parameters);

            AquisicaoOperacoes result = new AquisicaoOperacoes();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                AquisicaoOperacao aq = PreencherDataSetAquisicaoOperacao(dr);

                // The installment lookup uses the number already trimmed by the mapper, which
                // matches the trimmed value written on insert. Each row costs one more procedure
                // call.
                aq.Parcelas = ConsultarAquisicaoOperacaoParcelas(pIdArquivo, aq.NumeroOperacao);

                result.Add(aq);
            }

            return result;

            #endregion
        }
        /// <summary>
        /// Reads only the first result table and returns an empty list, not null, when the
        /// procedure yields no rows.
        /// </summary>
        public List<AquisicaoParcelas> ConsultarAquisicaoOperacaoParcelas(int pIdArquivo, string pNumeroContrato)
        {
            #region codigo

            object[] parameters = { pIdArquivo, pNumeroContrato };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_AQUISICAO_PARCELAS_CONSULTAR, ref parameters);
            List<AquisicaoParcelas> result = new List<AquisicaoParcelas>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                result.Add(PreencherDataSetAquisicaoParcela(dr));
            }

            return result;

            #endregion
        }
        #endregion

        #region Preenchimento DataSets

        /// <summary>
        /// Maps one operation row field by field, with no column-existence checks. A missing column
        /// makes the DataRow indexer throw, and a DBNull in a numeric or date column makes Convert
        /// throw. A DBNull in a text column becomes "" through Convert.ToString.
        /// </summary>
        private AquisicaoOperacao PreencherDataSetAquisicaoOperacao(DataRow dr)
        {
            #region AquisicaoOperacao

            AquisicaoOperacao result = new AquisicaoOperacao();
            
            result.IDArquivo = Convert.ToInt32(dr["AOIDARQ"]);
            result.NumeroLinha = Convert.ToInt32(dr["AONRLINHA"]);
            // The status comes back as text and is turned into the enum by the string overload of
            // ConverterStatusProcessamento.
            result.StatusProcessamento = TiposBack.ConverterStatusProcessamento(Convert.ToString(dr["AOSTATUS"]));

            // New client and address objects are always created, so read-back operations never
            // have a null DadosCliente or Endereco, even when every address column is empty.
            result.DadosCliente = new AquisicaoDadosCliente();
            result.DadosCliente.CPF = Convert.ToString(dr["AOCPF"]);
            result.DadosCliente.Matricula = Convert.ToString(dr["AOMATR"]);
            result.DadosCliente.Nome = Convert.ToString(dr["AONOMECLI"]);
            // Dates that were saved with the 2079 fallback on insert are read back as that date,
            // not as DateTime.MinValue.
            result.DadosCliente.DataDeNascimento = Convert.ToDateTime(dr["AODTNASC"]);
            result.DadosCliente.RG = Convert.ToString(dr["AORG"]);
            result.DadosCliente.DataEmissao = Convert.ToDateTime(dr["AODTEMISS"]);
            result.DadosCliente.OrgaoEmissor = Convert.ToString(dr["AOORGEMI"]);
            result.DadosCliente.UFRG = Convert.ToString(dr["AOUFEMI"]);
            result.DadosCliente.Naturalidade = Convert.ToString(dr["AONATUCID"]);
            result.DadosCliente.NaturalidadeUF = Convert.ToString(dr["AONATUUF"]);
            result.DadosCliente.Sexo = TiposBack.ConverterSexo(Convert.ToString(dr["AOSEXO"]));
            result.DadosCliente.EstadoCivil = TiposBack.ConverterEstadoCivil(Convert.ToInt32(dr["AOESTCIV"]));
            result.DadosCliente.NomeMae = Convert.ToString(dr["AONOMEMAE"]);
            result.DadosCliente.Renda = Convert.ToDouble(dr["AORENDA"]);
            result.DadosCliente.Banco = Convert.ToString(dr["AOBANCO"]);
            result.DadosCliente.Agencia = Convert.ToString(dr["AOAGENCIA"]);
            result.DadosCliente.Conta = Convert.ToString(dr["AOCONTA"]);
            result.DadosCliente.DVConta = Convert.ToString(dr["AODVCONTA"]);
            result.DadosCliente.Email = Convert.ToString(dr["AOEMAIL"]);
            result.DadosCliente.Endereco = new Endereco();
            result.DadosCliente.Endereco.CEP = Convert.ToString(dr["AOCEP"]);
            result.DadosCliente.Endereco.Logradouro = Convert.ToString(dr["AOEND"]);
            result.DadosCliente.Endereco.Numero = Convert.ToString(dr["AONREND"]);
            result.DadosCliente.Endereco.Complemento = Convert.ToString(dr["AOCMPLTO"]);
            result.DadosCliente.Endereco.Bairro = Convert.ToString(dr["AOBAIRRO"]);
            result.DadosCliente.Endereco.Cidade = Convert.ToString(dr["AOCIDADE"]);
            result.DadosCliente.Endereco.UF = Convert.ToString(dr["AOUF"]);

            // Trimmed so that the installment query and any later comparison use the same form as
            // the trimmed number stored on insert.
            result.NumeroOperacao = Convert.ToString(dr["AONROPER"]).Trim();

            result.DataBase = Convert.ToDateTime(dr["AODTBASE"]);

            result.TaxaCL = Convert.ToDouble(dr["AOTXCLAM"]);
            result.Prazo = Convert.ToInt32(dr["AOQTDPARC"]);
            result.Data1Vcto = Convert.ToDateTime(dr["AODT1VCTO"]);
            result.ValorFinanciado = Convert.ToDouble(dr["AOVLRFIN"]);
            result.ValorLiquidoCliente = Convert.ToDouble(dr["AOVLRLIQ"]);
            result.ValorIOF = Convert.ToDouble(dr["AOVLRIOF"]);
            result.ValorTC = Convert.ToDouble(dr["AOVLRTC"]);
            result.ValorParcela = Convert.ToDouble(dr["AOVLRPARC"]);
            result.CodigoProduto = Convert.ToInt32(dr["AOCODPROD"]);
            result.CodigoLoja = Convert.ToInt32(dr["AOCODLOJA"]);
            result.CodigoEmpregador = Convert.ToInt32(dr["AOCODEMPR"]);
            result.CodigoOrgao = Convert.ToInt32(dr["AOCODORGAO"]);
            result.Observacao = Convert.ToString(dr["AOOBS"]);
            result.NumeroAutorizacao = Convert.ToString(dr["AONRAUTORIZ"]);
            result.NumeroCompromisso = Convert.ToString(dr["AONRCOMPROMISS"]);
            // The proposal type is read as an int and converted back, mirroring the int cast on
            // insert.
            result.TipoProposta = TiposBack.ConverterTipoProposta(Convert.ToInt32(dr["AOTPPROP"]));
            result.CodigoModalidade = Convert.ToInt32(dr["AOCODMD"]);
            result.IDExterno = Convert.ToString(dr["AOIDEXT"]);
            result.NumeroCartao = Convert.ToString(dr["AONRCARTAO"]);

            return result;
            #endregion
        }
        private AquisicaoParcelas PreencherDataSetAquisicaoParcela(DataRow dr)
        {
            #region AquisicaoParcelas

            AquisicaoParcelas result = new AquisicaoParcelas();

            // Each field is read only when its column exists in the row. Otherwise the number and
            // value fall back to 0 and the due date to DateTime.MinValue, so a narrower result set
            // does not throw here.
            result.NumeroParcela = dr.ExisteCampo("APNRPARC") ? dr.FieldToInt("APNRPARC") : 0;
            result.ValorParcela = dr.ExisteCampo("APVLRPARC") ? dr.FieldToDouble("APVLRPARC") : 0;
            result.DataVencimento = dr.ExisteCampo("APDTVCTO") ? dr.FieldToDateTime("APDTVCTO") : DateTime.MinValue;
            
            return result;
            #endregion
        }
        #endregion
    }
}
