/*
 * Reads and writes imported-file records and their individual lines through stored procedures
 * called via AcessoTabelasJD. A file is created with IncluirArquivo, which returns its integer id
 * from the trailing slot of the parameter array. Its lines are then stored with
 * IncluirLinhaArquivo. The file's processing is stamped with IniciarProcessamento and
 * FinalizarProcessamento, and each line is closed with FinalizarProcessamentoLinha. Every query
 * maps file rows through PreencherDataSetArquivo, so all file lookups share one column layout. A
 * separate method asks a procedure to fetch a file from an AWS bucket and turns an error result
 * into an exception.
 */
using System;
using System.Data;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
	internal class DispatcherArquivos: DispatcherBaseJD 
	{
		/// <summary>
		/// Stored procedure names. Every call passes positional object arrays, so each constant is
		/// bound to the argument order used in its method.
		/// </summary>
		private const	string	PROC_ARQUIVOS_INCLUIR				= "JD_SP_ARQUIVOS_INCLUIR";
		private const	string	PROC_ARQUIVOS_EXISTE_NOME			= "JD_SP_ARQUIVOS_EXISTE_NOME";
		private const	string	PROC_ARQUIVOS_CONSULTA_PENDENTE		= "JD_SP_ARQUIVOS_CONSULTA_PENDENTE";
		private const	string	PROC_ARQUIVOS_CONSULTA_CODIGO		= "JD_SP_ARQUIVOS_CONSULTA_CODIGO";
		private const	string	PROC_ARQUIVOS_CONSULTAR				= "JD_SP_ARQUIVOS_CONSULTAR";
		private const	string	PROC_ARQUIVOS_CONSULTAR_CHVEXT		= "JD_SP_ARQUIVOS_CONSULTAR_CHVEXT";
		private const	string	PROC_ARQUIVOS_CONSULTA_PAG			= "JD_SP_ARQUIVOS_CONSULTA_PAG";
		private const	string	PROC_ARQUIVOS_INICIAR_PROCESSAMENTO = "JD_SP_ARQUIVOS_INICIAR_PROCESSAMENTO";
		private const   string  PROC_ARQUIVOS_FINALIZAR_PROCESSAMENTO = "JD_SP_ARQUIVOS_FINALIZAR_PROCESSAMENTO";
		private const   string  PROC_ARQUIVO_DETALHE_INCLUIR		= "JD_SP_ARQUIVO_DETALHE_INCLUIR_V2";
		private const	string  PROC_ARQUIVO_DETALHE_CONSULTAR		= "JD_SP_ARQUIVO_DETALHE_CONSULTAR";
		private const   string  PROC_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO = "JD_SP_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO";
		private const   string	PROC_ARQUIVO_DOWNLOAD_AWS			= "JD_SP_ARQUIVO_DOWNLOAD_AWS_V2";



		/// <summary>
		/// Registers a file and returns the integer the procedure leaves in the last array element.
		/// The capture time is the local DateTime.Now of this process, not a value supplied by the
		/// caller.
		/// </summary>
		public	int IncluirArquivo( TiposBack.TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora, string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pLoginUsuario )
		{
			// The login is sent before the four external keys even though it is the last method
			// parameter. The trailing 0 is an output slot that only reserves a position for the
			// procedure to write into.
			object[] lstParametros = new object[]
				{
					TiposBack.ConverterTipoArquivo( pTipoArquivo ),
					pNomeArquivo,
					pCodigoPromotora,
					pLoginUsuario,
					pChaveExterna1,
					pChaveExterna2,
					pChaveExterna3,
					pChaveExterna4,
					DateTime.Now,
					0
				};

			AcessoTabelasJD.ExecutarRequisicao( PROC_ARQUIVOS_INCLUIR, ref lstParametros );

			// The ref array is read back after the call, so the returned value is whatever now
			// sits in the last slot. If the procedure does not write it, the result is the 0
			// placed there above.
			return System.Convert.ToInt32( lstParametros[(lstParametros.Length - 1)] );
		}

		/// <summary>
		/// Stores the raw text of one line under the file id and line number. Line numbers are
		/// taken as given, with no ordering or duplicate check here.
		/// </summary>
		public	void	IncluirLinhaArquivo( int pIdArquivo, int pNrLInha, string pLinha )
		{
			object[] lstParametros = new object[] 
					{
						pIdArquivo, 
						pNrLInha,
						pLinha
					};
		
			AcessoTabelasJD.ExecutarRequisicao( PROC_ARQUIVO_DETALHE_INCLUIR, ref lstParametros );
		}

		/// <summary>
		/// Returns the logical negation of what VerificarExistenciaDeRegistro reports for the type,
		/// name and promoter code.
		/// </summary>
		public	bool	ExisteArquivo( TiposBack.TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora )
		{
			object[] lstParametros = new object[] 
			{
				TiposBack.ConverterTipoArquivo( pTipoArquivo ),
				pNomeArquivo,
				pCodigoPromotora
			};

			return (AcessoTabelasJD.VerificarExistenciaDeRegistro(PROC_ARQUIVOS_EXISTE_NOME, ref lstParametros) == false);
		}

		/// <summary>
		/// Marks the start of processing with a message and the current local time.
		/// </summary>
		public	void IniciarProcessamento( int pIdArquivo, string pMensagem )
		{
			object[]	lstParametros	= new object[] 
			{
				pIdArquivo,
				pMensagem,
				System.DateTime.Now
			};

			AcessoTabelasJD.ExecutarRequisicao( PROC_ARQUIVOS_INICIAR_PROCESSAMENTO, ref lstParametros );

		}

		/// <summary>
		/// Closes processing for the whole file with a status, converted to its stored form, a
		/// message and the current local time.
		/// </summary>
		public	void FinalizarProcessamento( int pIdArquivo, TiposBack.StatusProcessamento pStatus, string pMensagem )
		{
			object[]	lstParametros	= new object[] 
			{
				pIdArquivo,
				TiposBack.ConverterStatusProcessamento( pStatus ),
				pMensagem,
				System.DateTime.Now
			};

			AcessoTabelasJD.ExecutarRequisicao( PROC_ARQUIVOS_FINALIZAR_PROCESSAMENTO, ref lstParametros );
		}

		/// <summary>
		/// Closes processing for a single line. Unlike the file-level methods, no timestamp is
		/// sent.
		/// </summary>
		public	void	FinalizarProcessamentoLinha( int pIdArquivo, int pNrLinha, TiposBack.StatusProcessamento pStatus, string pMensagem)
		{
			object[]	lstParametros	= new object[] 
				{
					pIdArquivo,
					pNrLinha,
					TiposBack.ConverterStatusProcessamento( pStatus ),
					pMensagem
				};

			AcessoTabelasJD.ExecutarRequisicao( PROC_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO, ref lstParametros );
		}

		/// <summary>
		/// Maps every row of the first result table to a LinhaArquivo, with its status converted
		/// from the stored string. If the file has no lines, an empty collection is returned.
		/// </summary>
		public	DML.LinhasArquivo	ConsultarDetalheArquivo	( int pIdArquivo )
		{
			DML.LinhasArquivo	objLinha;
			object[]		lstParametros = new object[] { pIdArquivo };

			DataSet objDTDetalhe = AcessoTabelasJD.ObterRegistros( PROC_ARQUIVO_DETALHE_CONSULTAR, ref lstParametros );

			objLinha	= new DML.LinhasArquivo();
			foreach ( DataRow objDR in objDTDetalhe.Tables[0].Rows)
			{
				DML.LinhaArquivo	objLinhaArq	= new DML.LinhaArquivo();
				objLinhaArq.NrLinha				= System.Convert.ToInt32( objDR[ "ADNRLINHA"	]);
				objLinhaArq.Conteudo			= System.Convert.ToString( objDR[ "ADLNHARQ"	]);
				objLinhaArq.StatusProcessamento	= TiposBack.ConverterStatusProcessamento( System.Convert.ToString( objDR[ "ADSTATUS"	]));
				objLinhaArq.Mensagem			= System.Convert.ToString( objDR[ "ADMENSAGEM"	]);
				objLinha.Add(objLinhaArq);
			}
			return objLinha;
		}

		/// <summary>
		/// Always returns an Arquivo instance. With no matching row, it is the default-constructed
		/// one created above.
		/// </summary>
		public	DML.Arquivo ConsultarArquivo( int pIDArquivo ) 
		{
			DML.Arquivo			objArquivo	= new DML.Arquivo();
			object[]		lstParametros = new object[] { pIDArquivo };

			DataSet objDTArquivo = AcessoTabelasJD.ObterRegistros( PROC_ARQUIVOS_CONSULTA_CODIGO, ref lstParametros );

			// Each row overwrites objArquivo, so if several rows come back the last one wins.
			for (int iIdx=0; iIdx<objDTArquivo.Tables[0].Rows.Count; iIdx++)
			{
				objArquivo = this.PreencherDataSetArquivo(objDTArquivo.Tables[0].Rows[iIdx]);

			}

			return objArquivo;
		}

		/// <summary>
		/// Filters by file type and processing status, both converted to their stored forms.
		/// </summary>
		public	DML.Arquivos	ConsultarArquivosPorTipo	( TiposBack.TipoArquivo pTipoArquivo, TiposBack.StatusProcessamento pStatusProcessamento)
		{
			DML.Arquivos	objArquivos	= new DML.Arquivos();
			DataSet			objDSArquivo;
			object[]		lstParametros = new object[] 
				{ 
					TiposBack.ConverterTipoArquivo( pTipoArquivo ),
					TiposBack.ConverterStatusProcessamento( pStatusProcessamento)
				};

			objDSArquivo = AcessoTabelasJD.ObterRegistros( PROC_ARQUIVOS_CONSULTAR, ref lstParametros );

			for (int iIdx=0; iIdx<objDSArquivo.Tables[0].Rows.Count; iIdx++)
			{
				objArquivos.Add(this.PreencherDataSetArquivo(objDSArquivo.Tables[0].Rows[iIdx]));

			}

			return objArquivos;
		}

		/// <summary>
		/// Same filter plus the four external keys, sent through a different procedure. The values
		/// are passed exactly as given, null included.
		/// </summary>
		public	DML.Arquivos	ConsultarArquivosPorTipo	( TiposBack.TipoArquivo pTipoArquivo, TiposBack.StatusProcessamento pStatusProcessamento, string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
		{
			DML.Arquivos	objArquivos	= new DML.Arquivos();
			DataSet			objDSArquivo;
			object[]		lstParametros = new object[] 
				{ 
					TiposBack.ConverterTipoArquivo( pTipoArquivo ),
					TiposBack.ConverterStatusProcessamento( pStatusProcessamento),
					pChaveExterna1,
					pChaveExterna2,
					pChaveExterna3,
					pChaveExterna4,
				};

			objDSArquivo = AcessoTabelasJD.ObterRegistros( PROC_ARQUIVOS_CONSULTAR_CHVEXT, ref lstParametros );

			for (int iIdx=0; iIdx<objDSArquivo.Tables[0].Rows.Count; iIdx++)
			{
				objArquivos.Add(this.PreencherDataSetArquivo(objDSArquivo.Tables[0].Rows[iIdx]));

			}

			return objArquivos;
		}

		/// <summary>
		/// Takes no arguments. Which files count as pending is decided by the procedure alone.
		/// </summary>
		public	DML.Arquivos	ConsultarArquivosPendentes	()
		{
			DML.Arquivos	objArquivos	= new DML.Arquivos();
			DataSet			objDSArquivo;
			object[]		lstParametros = new object[] {  };

			objDSArquivo = AcessoTabelasJD.ObterRegistros( PROC_ARQUIVOS_CONSULTA_PENDENTE, ref lstParametros );

			for (int iIdx=0; iIdx<objDSArquivo.Tables[0].Rows.Count; iIdx++)
			{
				objArquivos.Add(this.PreencherDataSetArquivo(objDSArquivo.Tables[0].Rows[iIdx]));

			}

			return objArquivos;
		}

		/// <summary>
		/// Returns one page of files for a type and promoter. The "N" flag and the start and size
		/// values share a procedure with ConsultarArquivos_QtdListaPaginada, and the last slot is
		/// passed as 0.
		/// </summary>
		public	DML.Arquivos	ConsultarArquivos_ListaPaginada(TiposBack.TipoArquivo pTipoArquivo, int pCodigoPromotora, int pStartRow, int pMaxRows)
		{
			DML.Arquivos	objArquivos	= new DML.Arquivos();
			DataSet			objDSArquivo;
			object[]		lstParametros = new object[]
				{
					TiposBack.ConverterTipoArquivo( pTipoArquivo ) ,
					pCodigoPromotora,
					"N",
					pStartRow,
					pMaxRows,
					0
				};

			objDSArquivo = AcessoTabelasJD.ObterRegistros( PROC_ARQUIVOS_CONSULTA_PAG, ref lstParametros );

			for (int iIdx=0; iIdx<objDSArquivo.Tables[0].Rows.Count; iIdx++)
			{
				objArquivos.Add( this.PreencherDataSetArquivo(objDSArquivo.Tables[0].Rows[iIdx]) );

			}

			return objArquivos;
		}

		/// <summary>
		/// Calls the same procedure as the paged list but with "S" and zero paging values, then
		/// returns the integer left in the last array slot. It does not count rows.
		/// </summary>
		public int	ConsultarArquivos_QtdListaPaginada(TiposBack.TipoArquivo pTipoArquivo, int pCodigoPromotora)
		{
			object[] lstParametros = new object[]
				{
					TiposBack.ConverterTipoArquivo( pTipoArquivo ) ,
					pCodigoPromotora,
					"S",
					0,
					0,
					0
				};

			AcessoTabelasJD.ExecutarRequisicao( PROC_ARQUIVOS_CONSULTA_PAG, ref lstParametros );

			return System.Convert.ToInt32( lstParametros[(lstParametros.Length - 1)] );
		}

		/// <summary>
		/// Asks a procedure to fetch a file from a bucket into a directory. It either returns true
		/// or throws.
		/// </summary>
		public bool DownloadArquivoAWS(string	pNomeBucket, string pNomeArquivo, string	pDiretorioArquivo)
		{
			object[] lstParametros = new object[]
			{
				
				pNomeBucket,	
				pNomeArquivo,		
				pDiretorioArquivo
			};

			// Unlike the other calls here, this one passes 600 as an extra third argument to
			// ObterRegistros.
			DataSet objDSRetorno =  AcessoTabelasJD.ObterRegistros( PROC_ARQUIVO_DOWNLOAD_AWS, ref lstParametros,600 );

			// A null result, no tables, or an empty first table all raise the same generic
			// exception.
			if (objDSRetorno == null || objDSRetorno.Tables.Count == 0 || objDSRetorno.Tables[0].Rows.Count==0)
			{
				throw new Exception( "Erro no Download do arquivo! Contate o administrador do sistema!" );
			}

			// The PROCESSAMENTO column of the second table's first row decides failure. When it
			// equals "ERROR", the MENSAGEM of the first table's first row is appended to the
			// exception text.
			if (System.Convert.ToString( objDSRetorno.Tables[1].Rows[0][ "PROCESSAMENTO"]) == "ERROR") 
			{
				throw new Exception( "Erro no Download do arquivo: " + System.Convert.ToString( objDSRetorno.Tables[0].Rows[0][ "MENSAGEM"]));
				
			}

			return true;
		}

		/// <summary>
		/// Shared row mapper for every file query. String columns that are DBNull become "". Any
		/// null in the id, type, promoter or date columns, including ARDTHRINI and ARDTHRFIM,
		/// throws InvalidCastException from Convert.
		/// </summary>
		private	DML.Arquivo	PreencherDataSetArquivo(DataRow dr)
		{
			return new DML.Arquivo()
				{
					IdArquivo		= System.Convert.ToInt32	(dr["ARIDARQ"	]),
					TipoArquivo		= TiposBack.ConverterTipoArquivo(System.Convert.ToInt32	(dr["ARTPARQ"	])),
					StatusArquivo	= TiposBack.ConverterStatusProcessamento(System.Convert.ToString(dr["ARSTATUS"	])),
					DataCaptura		= System.Convert.ToDateTime	(dr["ARDTCAPT"	]),
					UsuarioCaptura	= System.Convert.ToString	(dr["ARUSUCAPT"	]),
					CodigoPromotora = System.Convert.ToInt32	(dr["ARCODPROM"	]),
					NomeArquivo		= System.Convert.ToString	(dr["ARNOMEARQ"	]),
					DataEHoraInicio	= System.Convert.ToDateTime	(dr["ARDTHRINI"	]),
					DataEHoraFim	= System.Convert.ToDateTime	(dr["ARDTHRFIM"	]),
					Mensagem		= System.Convert.ToString	(dr["ARMENSAGEM"]),
					ChaveExterna1	= System.Convert.ToString	(dr["ARCHVEXT1"]),
					ChaveExterna2	= System.Convert.ToString	(dr["ARCHVEXT2"]),
					ChaveExterna3	= System.Convert.ToString	(dr["ARCHVEXT3"]),
					ChaveExterna4	= System.Convert.ToString	(dr["ARCHVEXT4"])
				};

		}



	}
}
