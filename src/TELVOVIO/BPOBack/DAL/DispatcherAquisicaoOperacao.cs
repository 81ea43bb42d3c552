/*
 * Moves acquisition operation records between the DML.AquisicaoOperacao model and three stored
 * procedures through AcessoTabelasJD. Each record is tied to an imported file by IDArquivo plus
 * NumeroLinha. IncluirAquisicaoOperacao fills in blank fields and writes one record.
 * AtualizarAquisicaoOperacao sets the processing status and a note on an existing record.
 * ConsultarAquisicaoLote reads every record of a file and maps each row back to a model through
 * PreencherDataSetAquisicaoOperacao. Nothing is shared between calls apart from the procedure-name
 * constants, so the methods can be called in any order.
 */
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
	internal class DispatcherAquisicaoOperacao: DispatcherBaseJD 
	{
		/// <summary>
		/// Stored procedure names. Arguments are passed by position, so pointing a constant at a
		/// procedure with a different parameter list means reordering the matching object array
		/// below to suit it.
		/// </summary>
		private const	string	PROC_AQUISICAO_OPERACAO_INCLUIR		= "JD_SP_AQUISICAO_OPERACAO_INCLUIR_V7";	
		private const	string	PROC_AQUISICAO_OPERACAO_CONSULTAR	= "JD_SP_AQUISICAO_OPERACAO_CONSULTAR_V6";	
		private const	string	PROC_AQUISICAO_OPERACAO_ATUALIZAR	= "JD_SP_AQUISICAO_OPERACAO_ATUALIZAR";

        /// <summary>
        /// Normalizes the model in place, so the caller's object keeps the changes, then sends it
        /// as one positional argument list. DadosCliente must not be null, because only its strings
        /// and its Endereco are defaulted. NumeroOperacao must not be null either, because it is
        /// trimmed without a check.
        /// </summary>
        public void IncluirAquisicaoOperacao(DML.AquisicaoOperacao pAquisicaoOperacao)
		{
            // A null or whitespace-only client string becomes string.Empty, so no argument in the
            // array is null. For example, a CPF of "   " is sent as "".
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.CPF)){ pAquisicaoOperacao.DadosCliente.CPF = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Matricula)){ pAquisicaoOperacao.DadosCliente.Matricula = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Nome)){ pAquisicaoOperacao.DadosCliente.Nome = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.RG)){ pAquisicaoOperacao.DadosCliente.RG = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.OrgaoEmissor)){ pAquisicaoOperacao.DadosCliente.OrgaoEmissor = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.UFRG)){ pAquisicaoOperacao.DadosCliente.UFRG = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Naturalidade)){ pAquisicaoOperacao.DadosCliente.Naturalidade = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.NaturalidadeUF)){ pAquisicaoOperacao.DadosCliente.NaturalidadeUF = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.NomeMae)){ pAquisicaoOperacao.DadosCliente.NomeMae = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Banco)){ pAquisicaoOperacao.DadosCliente.Banco = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Agencia)){ pAquisicaoOperacao.DadosCliente.Agencia = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Conta)){ pAquisicaoOperacao.DadosCliente.Conta = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.DVConta)){ pAquisicaoOperacao.DadosCliente.DVConta = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Email)){ pAquisicaoOperacao.DadosCliente.Email = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Email)){ pAquisicaoOperacao.DadosCliente.Email= string.Empty;}

            // Endereco is created when missing so the address fields below can be defaulted and
            // read without a NullReferenceException. A missing address therefore reaches the
            // procedure as seven empty strings.
            if(pAquisicaoOperacao.DadosCliente.Endereco == null){ pAquisicaoOperacao.DadosCliente.Endereco = new DML.Endereco();}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.CEP)){ pAquisicaoOperacao.DadosCliente.Endereco.CEP = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Logradouro)){ pAquisicaoOperacao.DadosCliente.Endereco.Logradouro = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Numero)){ pAquisicaoOperacao.DadosCliente.Endereco.Numero = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Complemento)){ pAquisicaoOperacao.DadosCliente.Endereco.Complemento = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Bairro)){ pAquisicaoOperacao.DadosCliente.Endereco.Bairro = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.Cidade)){ pAquisicaoOperacao.DadosCliente.Endereco.Cidade = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.DadosCliente.Endereco.UF)){ pAquisicaoOperacao.DadosCliente.Endereco.UF = string.Empty;}

            // The same blank-to-empty rule applies to the operation's own optional strings. These
            // are the last four arguments of the array.
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.CodigoUsuarioExterno)){ pAquisicaoOperacao.CodigoUsuarioExterno = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.CorbanNome)){ pAquisicaoOperacao.CorbanNome = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.IDExterno)){ pAquisicaoOperacao.IDExterno = string.Empty;}
            if(string.IsNullOrWhiteSpace(pAquisicaoOperacao.NumeroCartao)){ pAquisicaoOperacao.NumeroCartao = string.Empty;}

			// An unset proposal type is stored as Nova. After this step the value sent by the
			// (int) cast below is never the Vazio value.
			if (pAquisicaoOperacao.TipoProposta == TiposBack.TipoProposta.Vazio)
			{
				pAquisicaoOperacao.TipoProposta = TiposBack.TipoProposta.Nova;
			}

			// The values are positional, so their order is the contract with the procedure's
			// parameters. Adding a field means putting it at the matching position, not just
			// anywhere. Sexo and EstadoCivil go through TiposBack converters rather than raw enum
			// values. NumeroOperacao is trimmed so that it matches the trimmed value read back in
			// PreencherDataSetAquisicaoOperacao.
			object[]	lstParametros = new object[] 
			{
				pAquisicaoOperacao.IDArquivo, 
				pAquisicaoOperacao.NumeroLinha, 
				pAquisicaoOperacao.DadosCliente.CPF,
				pAquisicaoOperacao.DadosCliente.Matricula,
				pAquisicaoOperacao.DadosCliente.Nome,
				pAquisicaoOperacao.DadosCliente.DataDeNascimento,
				pAquisicaoOperacao.DadosCliente.RG,
				pAquisicaoOperacao.DadosCliente.DataEmissao,
				pAquisicaoOperacao.DadosCliente.OrgaoEmissor,
				pAquisicaoOperacao.DadosCliente.UFRG,
				pAquisicaoOperacao.DadosCliente.Naturalidade,
				pAquisicaoOperacao.DadosCliente.NaturalidadeUF,
				TiposBack.ConverterSexo(pAquisicaoOperacao.DadosCliente.Sexo),
				TiposBack.ConverterEstadoCivil(pAquisicaoOperacao.DadosCliente.EstadoCivil),
				pAquisicaoOperacao.DadosCliente.NomeMae,
				pAquisicaoOperacao.DadosCliente.Renda,
				pAquisicaoOperacao.DadosCliente.Banco,
				pAquisicaoOperacao.DadosCliente.Agencia,
				pAquisicaoOperacao.DadosCliente.Conta,
				pAquisicaoOperacao.DadosCliente.DVConta,
				pAquisicaoOperacao.DadosCliente.Email,
				pAquisicaoOperacao.DadosCliente.Endereco.CEP,
				pAquisicaoOperacao.DadosCliente.Endereco.Logradouro,
				pAquisicaoOperacao.DadosCliente.Endereco.Numero,
				pAquisicaoOperacao.DadosCliente.Endereco.Complemento,
				pAquisicaoOperacao.DadosCliente.Endereco.Bairro,
				pAquisicaoOperacao.DadosCliente.Endereco.Cidade,
				pAquisicaoOperacao.DadosCliente.Endereco.UF,
				pAquisicaoOperacao.NumeroOperacao.Trim(),
				pAquisicaoOperacao.DataBase,	
				pAquisicaoOperacao.TaxaCL,
				pAquisicaoOperacao.Prazo,
				pAquisicaoOperacao.Data1Vcto,
				pAquisicaoOperacao.ValorFinanciado,
				pAquisicaoOperacao.ValorLiquidoCliente,
				pAquisicaoOperacao.ValorIOF,
				pAquisicaoOperacao.ValorTC,
				pAquisicaoOperacao.ValorParcela,
				pAquisicaoOperacao.CodigoProduto,
				pAquisicaoOperacao.CodigoLoja,
				pAquisicaoOperacao.CodigoEmpregador,
				pAquisicaoOperacao.CodigoOrgao,
				pAquisicaoOperacao.NumeroAutorizacao,
				pAquisicaoOperacao.NumeroCompromisso,
				(int) pAquisicaoOperacao.TipoProposta,
                pAquisicaoOperacao.CodigoModalidade,
                pAquisicaoOperacao.CodigoUsuarioExterno,
                pAquisicaoOperacao.CorbanNome,
                pAquisicaoOperacao.IDExterno,
                pAquisicaoOperacao.NumeroCartao
			};

			// Fire-and-forget insert. The array is passed by ref, but nothing is read back from it
			// afterwards.
			AcessoTabelasJD.ExecutarRequisicao(PROC_AQUISICAO_OPERACAO_INCLUIR, ref lstParametros);
		}

        /// <summary>
        /// Records the outcome for one operation, located by file id, line number and operation
        /// number. The status goes through ConverterStatusProcessamento, the same converter the
        /// read side uses on AOSTATUS.
        /// </summary>
        public void AtualizarAquisicaoOperacao(int pIdArquivo, int pNrLinha, string pNumeroOperacao, TiposBack.StatusProcessamento pStatusProcessamento, string pObservacao)
        {
            object[] lstParametros = new object[] { pIdArquivo, pNrLinha, pNumeroOperacao, TiposBack.ConverterStatusProcessamento(pStatusProcessamento), pObservacao };

            AcessoTabelasJD.ExecutarRequisicao(PROC_AQUISICAO_OPERACAO_ATUALIZAR, ref lstParametros);
        }

		/// <summary>
		/// Returns one AquisicaoOperacao per row of the procedure's first result table. A file with
		/// no rows yields an empty collection rather than null.
		/// </summary>
		public DML.AquisicaoOperacoes ConsultarAquisicaoLote(int pIdArquivo)
		{
			object[]				lstParametros	= new object[] {pIdArquivo};
			DataSet					objDSOperacao	= AcessoTabelasJD.ObterRegistros(PROC_AQUISICAO_OPERACAO_CONSULTAR, ref lstParametros);
			DML.AquisicaoOperacoes objOperacoes		= new DML.AquisicaoOperacoes();

			// Only Tables[0] is read, and any further result tables are ignored.
			foreach (DataRow objDataRow in objDSOperacao.Tables[0].Rows) 
			{
				objOperacoes.Add(PreencherDataSetAquisicaoOperacao(objDataRow));
			}

			return objOperacoes;
		}

		private DML.AquisicaoOperacao PreencherDataSetAquisicaoOperacao(DataRow dr)
		{
			DML.AquisicaoOperacao objAOperacao = new DML.AquisicaoOperacao();

			objAOperacao.IDArquivo				= System.Convert.ToInt32(dr[ "AOIDARQ"		]);
			objAOperacao.NumeroLinha			= System.Convert.ToInt32(dr[ "AONRLINHA"	]);
			// The status column is read as a string and converted. This is the inverse of the
			// string form written by AtualizarAquisicaoOperacao.
			objAOperacao.StatusProcessamento	= TiposBack.ConverterStatusProcessamento(System.Convert.ToString(dr[ "AOSTATUS"	]));
			
			objAOperacao.DadosCliente			= new DML.AquisicaoDadosCliente();
			objAOperacao.DadosCliente.CPF		= System.Convert.ToString(dr[ "AOCPF"			]);
			objAOperacao.DadosCliente.Matricula	= System.Convert.ToString(dr[ "AOMATR"			]);		
			objAOperacao.DadosCliente.Nome		= System.Convert.ToString(dr[ "AONOMECLI"		]);
			// A null birth date, like a null in any date column here, makes this row, and so the
			// whole ConsultarAquisicaoLote call, throw.
			objAOperacao.DadosCliente.DataDeNascimento	= System.Convert.ToDateTime(dr[ "AODTNASC"		]);
			objAOperacao.DadosCliente.RG		= System.Convert.ToString(dr[ "AORG"			]);
			objAOperacao.DadosCliente.DataEmissao		= System.Convert.ToDateTime(dr[ "AODTEMISS"		]);
			objAOperacao.DadosCliente.OrgaoEmissor		= System.Convert.ToString(dr[ "AOORGEMI"		]);
			objAOperacao.DadosCliente.UFRG		= System.Convert.ToString(dr[ "AOUFEMI"			]);
			objAOperacao.DadosCliente.Naturalidade		= System.Convert.ToString(dr[ "AONATUCID"		]);
			objAOperacao.DadosCliente.NaturalidadeUF		= System.Convert.ToString(dr[ "AONATUUF"		]);
			// Sexo is stored as text and EstadoCivil as an integer. Each is turned back into its
			// enum by the TiposBack overload that mirrors the converter used on insert.
			objAOperacao.DadosCliente.Sexo		= TiposBack.ConverterSexo(System.Convert.ToString(dr[ "AOSEXO"		]));
			objAOperacao.DadosCliente.EstadoCivil	= TiposBack.ConverterEstadoCivil(System.Convert.ToInt32(dr[ "AOESTCIV"		]));
			objAOperacao.DadosCliente.NomeMae	= System.Convert.ToString(dr[ "AONOMEMAE"		]);
			objAOperacao.DadosCliente.Renda		= System.Convert.ToDouble(dr[ "AORENDA"			]);
			objAOperacao.DadosCliente.Banco		= System.Convert.ToString(dr[ "AOBANCO"			]);
			objAOperacao.DadosCliente.Agencia	= System.Convert.ToString(dr[ "AOAGENCIA"		]);
			objAOperacao.DadosCliente.Conta		= System.Convert.ToString(dr[ "AOCONTA"			]);
			objAOperacao.DadosCliente.DVConta	= System.Convert.ToString(dr[ "AODVCONTA"		]);
			objAOperacao.DadosCliente.Email		= System.Convert.ToString(dr[ "AOEMAIL"			]);

			objAOperacao.DadosCliente.Endereco				= new DML.Endereco();
			objAOperacao.DadosCliente.Endereco.CEP			= System.Convert.ToString(dr[ "AOCEP"			]);
			objAOperacao.DadosCliente.Endereco.Logradouro	= System.Convert.ToString(dr[ "AOEND"			]);
			objAOperacao.DadosCliente.Endereco.Numero		= System.Convert.ToString(dr[ "AONREND"			]);
			objAOperacao.DadosCliente.Endereco.Complemento	= System.Convert.ToString(dr[ "AOCMPLTO"		]);
			objAOperacao.DadosCliente.Endereco.Bairro		= System.Convert.ToString(dr[ "AOBAIRRO"		]);
			objAOperacao.DadosCliente.Endereco.Cidade		= System.Convert.ToString(dr[ "AOCIDADE"		]);
			objAOperacao.DadosCliente.Endereco.UF			= System.Convert.ToString(dr[ "AOUF"			]);
			
			// Trimmed here as on insert, so an operation number padded by the database compares
			// equal to the value the caller originally sent.
			objAOperacao.NumeroOperacao		= System.Convert.ToString(dr[ "AONROPER"		]).Trim();
			objAOperacao.DataBase			= System.Convert.ToDateTime(dr[ "AODTBASE"		]);
			objAOperacao.TaxaCL				= System.Convert.ToDouble(dr[ "AOTXCLAM"		]);
			objAOperacao.Prazo				= System.Convert.ToInt32(dr[ "AOQTDPARC"		]);
			objAOperacao.Data1Vcto			= System.Convert.ToDateTime(dr[ "AODT1VCTO"		]);
			objAOperacao.ValorFinanciado	= System.Convert.ToDouble(dr[ "AOVLRFIN"		]);
			objAOperacao.ValorLiquidoCliente			= System.Convert.ToDouble(dr[ "AOVLRLIQ"		]);
			objAOperacao.ValorIOF			= System.Convert.ToDouble(dr[ "AOVLRIOF"		]);
			objAOperacao.ValorTC			= System.Convert.ToDouble(dr[ "AOVLRTC"			]);
			objAOperacao.ValorParcela		= System.Convert.ToDouble(dr[ "AOVLRPARC"		]);
			objAOperacao.CodigoProduto		= System.Convert.ToInt32(dr[ "AOCODPROD"		]);
			objAOperacao.CodigoLoja			= System.Convert.ToInt32(dr[ "AOCODLOJA"		]);
			objAOperacao.CodigoEmpregador	= System.Convert.ToInt32(dr[ "AOCODEMPR"		]);
			objAOperacao.CodigoOrgao		= System.Convert.ToInt32(dr[ "AOCODORGAO"		]);
			objAOperacao.Observacao			= System.Convert.ToString(dr[ "AOOBS"			]);
			objAOperacao.NumeroAutorizacao	= System.Convert.ToString(dr[ "AONRAUTORIZ"		]);
			objAOperacao.NumeroCompromisso	= System.Convert.ToString(dr[ "AONRCOMPROMISS"  ]);
			// The stored integer goes back through ConverterTipoProposta. On insert it was written
			// with a plain (int) cast, after an unset type had already been replaced by Nova.
			objAOperacao.TipoProposta		= TiposBack.ConverterTipoProposta(System.Convert.ToInt32(dr[ "AOTPPROP"] ));
            objAOperacao.CodigoModalidade = System.Convert.ToInt32(dr["AOCODMD"]);
            objAOperacao.IDExterno = System.Convert.ToString(dr["AOIDEXT"]);
            objAOperacao.NumeroCartao = System.Convert.ToString(dr["AONRCARTAO"]);
            return objAOperacao;

		}
	}
}
