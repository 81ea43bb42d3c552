/*
 * Reads and writes imported file records, their numbered lines and their key/value parameters by
 * calling stored procedures through AcessoTabelasIXTEREN. Each call passes a positional object
 * array, and returned DataSet rows are turned into Arquivo, LinhaArquivo and ArquivoParametro
 * objects. IncluirArquivo registers a file and yields its id, which then keys the line,
 * processing-status and parameter calls. Type and status enums are converted to their stored form
 * and back by the inherited converters, and every row mapper here reads fixed column names. The
 * insert and the paginated count read their result from the last slot of the parameter array after
 * the call.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;
using static IXTEREN.Back.DML.TiposBack;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.DAL
{
    class DispatcherArquivos : DispatcherBaseJD, IExtrairDadosCSV
    {
        #region Procedures

        const string PROC_ARQUIVOS_INCLUIR = "JD_SP_ARQUIVOS_INCLUIR";

        const string PROC_ARQUIVOS_EXISTE_NOME = "JD_SP_ARQUIVOS_EXISTE_NOME";

        const string PROC_ARQUIVOS_CONSULTA_PENDENTE = "JD_SP_ARQUIVOS_CONSULTA_PENDENTE";

        const string PROC_ARQUIVOS_CONSULTA_CODIGO = "JD_SP_ARQUIVOS_CONSULTA_CODIGO";

        const string PROC_ARQUIVOS_CONSULTAR = "JD_SP_ARQUIVOS_CONSULTAR";

        const string PROC_ARQUIVOS_CONSULTAR_CHVEXT = "JD_SP_ARQUIVOS_CONSULTAR_CHVEXT_V5";

        const string PROC_ARQUIVOS_CONSULTA_PAG = "JD_SP_ARQUIVOS_CONSULTA_PAG";

        const string PROC_ARQUIVOS_INICIAR_PROCESSAMENTO = "JD_SP_ARQUIVOS_INICIAR_PROCESSAMENTO";

        const string PROC_ARQUIVOS_FINALIZAR_PROCESSAMENTO = "JD_SP_ARQUIVOS_FINALIZAR_PROCESSAMENTO";

        const string PROC_ARQUIVO_DETALHE_INCLUIR = "JD_SP_ARQUIVO_DETALHE_INCLUIR_V2";

        const string PROC_ARQUIVO_DETALHE_CONSULTAR = "JD_SP_ARQUIVO_DETALHE_CONSULTAR";

        const string PROC_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO = "JD_SP_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO";

        const string PROC_ARQUIVO_DOWNLOAD_AWS = "JD_SP_ARQUIVO_DOWNLOAD_AWS_V2";

        const string PROC_ARQUIVO_DATASET_CSV = "IXTEREN_SP_ARQUIVO_DATASET_CSV_V2";

        const string PROC_ARQUIVO_INCLUIR_PARAMETRO = "IXTEREN_SP_ARQUIVOS_INCLUIR_PARAMETRO_V1";
        const string PROC_ARQUIVO_CONSULTAR_PARAMETROS = "IXTEREN_SP_ARQUIVOS_CONSULTAR_PARAMETROS_V1";
        const string PROC_ARQUIVO_EXCLUIR_PARAMETROS = "IXTEREN_SP_ARQUIVOS_EXCLUIR_PARAMETROS_V1";

        #endregion


        #region Public

        /// <summary>
        /// Inclui um Arquivo.
        /// </summary>
        /// <param name="pTipoArquivo"></param>
        /// <param name="pNomeArquivo">Nome do arquivo.</param>
        /// <param name="pCodigoPromotora">Código da Promotora.</param>
        /// <param name="pChaveExterna1">Chave Externa 1.</param>
        /// <param name="pChaveExterna2">Chave Externa 2.</param>
        /// <param name="pChaveExterna3">Chave Externa 3.</param>
        /// <param name="pChaveExterna4">Chave Externa 4.</param>
        /// <param name="pLoginUsuario">Login do Usuário.</param>
        /// <returns></returns>
        public int IncluirArquivo(DML.TiposBack.TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora,
            string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4, string pLoginUsuario)
        {
            // Values are passed by position, so the array order, not the signature order, must
            // match the procedure. Here the login comes before the four external keys even though
            // the signature lists it last. DateTime.Now stamps the registration with the
            // application's local clock. The trailing 0 fills the slot that is read back as the
            // new id.
            object[] parametros = new object[]
            {
                   ConverterTipoArquivo(pTipoArquivo),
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

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVOS_INCLUIR, ref parametros);

            // The new file id is taken from the last array slot, relying on ExecutarRequisicao
            // writing output values back through the ref array. If nothing is written there, the
            // method returns the 0 placed at construction.
            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        /// <summary>
        /// Inclui uma nova linha no arquivo.
        /// </summary>
        /// <param name="pIdArquivo">Id do Arquivo.</param>
        /// <param name="pNrLInha">Número da linha.</param>
        /// <param name="pLinha">Conteúdo da linha.</param>
        public void IncluirLinhaArquivo(int pIdArquivo, int pNrLInha, string pLinha)
        {
            // The caller supplies the line number. FinalizarProcessamentoLinha and
            // ConsultarDetalheArquivo address the same line by this file id and line number pair.
            object[] parametros = new object[]
            {
                pIdArquivo,
                pNrLInha,
                pLinha
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVO_DETALHE_INCLUIR, ref parametros);
        }

        public bool ExisteArquivo(DML.TiposBack.TipoArquivo pTipoArquivo, string pNomeArquivo, int pCodigoPromotora)
        {
            object[] parametros = new object[]
            {
                ConverterTipoArquivo(pTipoArquivo),
                pNomeArquivo,
                pCodigoPromotora
            };
            // The procedure's return code is not 0 when a file with that type, name and promoter
            // exists, so the check is negated: true when the file exists.
            return !AcessoTabelasIXTEREN.VerificarExistenciaDeRegistro(PROC_ARQUIVOS_EXISTE_NOME, ref parametros);
        }

        /// <summary>
        /// Informa o início no processamento de um arquivo.
        /// </summary>
        /// <param name="pIdArquivo">Id do arquivo.</param>
        /// <param name="pMensagem">Detalhe da questão.</param>
        public void IniciarProcessamento(int pIdArquivo, string pMensagem)
        {
            // The start is stamped with the current local time, and FinalizarProcessamento sends
            // its own DateTime.Now for the end, so both bounds come from the same application
            // clock.
            object[] parametros = new object[]
           {
                pIdArquivo,
                pMensagem,
                DateTime.Now
           };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVOS_INICIAR_PROCESSAMENTO, ref parametros);
        }

        public void FinalizarProcessamento(int pIdArquivo, DML.TiposBack.StatusProcessamento pStatus, string pMensagem)
        {
            // The status enum is converted to its stored form before being sent, together with the
            // message and the end time.
            object[] parametros = new object[]
            {
                pIdArquivo,
                ConverterStatusProcessamento(pStatus),
                pMensagem,
                DateTime.Now

            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVOS_FINALIZAR_PROCESSAMENTO, ref parametros);
        }

        public void FinalizarProcessamentoLinha(int pIdArquivo, int pNrLinha, DML.TiposBack.StatusProcessamento pStatus, string pMensagem)
        {
            // A line is addressed by file id plus line number, and unlike the file-level finish no
            // timestamp is sent for it.
            object[] parametros = new object[]
            {
                pIdArquivo,
                pNrLinha,
                ConverterStatusProcessamento(pStatus),
                pMensagem
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVO_DETALHE_FINALIZAR_PROCESSAMENTO, ref parametros);
        }

        public LinhasArquivo ConsultarDetalheArquivo(int pIdArquivo)
        {
            object[] parametros = new object[]
            {
                pIdArquivo
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVO_DETALHE_CONSULTAR, ref parametros);

            LinhasArquivo Linhas = new LinhasArquivo();

            // Each row becomes one LinhaArquivo, with the stored status string mapped back to the
            // enum. A result with no rows yields an empty collection.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                LinhaArquivo Linha = new LinhaArquivo();
                Linha.NrLinha = Convert.ToInt32(dr["ADNRLINHA"]);
                Linha.Conteudo = Convert.ToString(dr["ADLNHARQ"]);
                Linha.StatusProcessamento = ConverterStatusProcessamento(Convert.ToString(dr["ADSTATUS"]));
                Linha.Mensagem = Convert.ToString(dr["ADMENSAGEM"]);
                Linhas.Add(Linha);
            }

            return Linhas;
        }

        public Arquivo ConsultarArquivo(int pIDArquivo)
        {
            object[] parametros = new object[]
            {
                pIDArquivo
            };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVOS_CONSULTA_CODIGO, ref parametros);
            // Starts from a default-constructed Arquivo, so an unknown id returns that object
            // rather than null. If several rows come back, each overwrites the previous one and
            // the last row wins.
            Arquivo Arquivo = new Arquivo();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Arquivo = PreencherDataSetArquivo(ds.Tables[0].Rows[i]);
            }
            return Arquivo;
        }

        /// <summary>
        /// Both overloads map every returned row through PreencherDataSetArquivo. This one filters
        /// by type and status only, while the next adds the four external keys and calls a
        /// different procedure.
        /// </summary>
        public Arquivos ConsultarArquivosPorTipo(DML.TiposBack.TipoArquivo pTipoArquivo,
            DML.TiposBack.StatusProcessamento pStatusProcessamento)
        {
            object[] parametros = new object[]
            {
                ConverterTipoArquivo(pTipoArquivo),
                ConverterStatusProcessamento(pStatusProcessamento)
            };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVOS_CONSULTAR, ref parametros);

            Arquivos Arquivos = new Arquivos();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Arquivos.Add(PreencherDataSetArquivo(ds.Tables[0].Rows[i]));
            }
            return Arquivos;
        }

        public Arquivos ConsultarArquivosPorTipo(DML.TiposBack.TipoArquivo pTipoArquivo, DML.TiposBack.StatusProcessamento pStatusProcessamento,
            string pChaveExterna1, string pChaveExterna2, string pChaveExterna3, string pChaveExterna4)
        {
            // The keys are sent in the same order in which IncluirArquivo stores them; how an
            // empty or null key is matched is left to the procedure.
            object[] parametros = new object[]
            {
                ConverterTipoArquivo(pTipoArquivo),
                ConverterStatusProcessamento(pStatusProcessamento),
                pChaveExterna1,
                pChaveExterna2,
                pChaveExterna3,
                pChaveExterna4
            };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVOS_CONSULTAR_CHVEXT, ref parametros);

            Arquivos Arquivos = new Arquivos();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Arquivos.Add(PreencherDataSetArquivo(ds.Tables[0].Rows[i]));
            }
            return Arquivos;
        }

        public Arquivos ConsultarArquivosPendentes()
        {
            // An empty array is sent because this query takes no inputs, so the procedure alone
            // decides which files are returned.
            object[] parametros = new object[]
           {

           };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVOS_CONSULTA_PENDENTE, ref parametros);

            Arquivos Arquivos = new Arquivos();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Arquivos.Add(PreencherDataSetArquivo(ds.Tables[0].Rows[i]));
            }

            return Arquivos;
        }


        public Arquivos ConsultarArquivos_ListaPaginada(
            DML.TiposBack.TipoArquivo pTipoArquivo, int pCodigoPromotora, int pStartRow, int pMaxRows)

        {

            // The same paging procedure serves both the page and the count. Here flag "N" is sent
            // with pStartRow and pMaxRows to get rows, while ConsultarArquivos_QtdListaPaginada
            // sends "S" with zeroed paging values. The trailing 0 keeps both arrays at six values.
            object[] parametros = new object[]
          {
               ConverterTipoArquivo(pTipoArquivo),
               pCodigoPromotora,
               "N",
               pStartRow,
               pMaxRows,
               0
          };
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVOS_CONSULTA_PAG, ref parametros);

            Arquivos arquivos = new Arquivos();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                arquivos.Add(PreencherDataSetArquivo(ds.Tables[0].Rows[i]));
            }

            return arquivos;
        }

        public int ConsultarArquivos_QtdListaPaginada(
            DML.TiposBack.TipoArquivo pTipoArquivo, int pCodigoPromotora)

        {

            // Uses ExecutarRequisicao instead of ObterRegistros because only the output value is
            // needed. The zeros fill the paging positions and the last slot, which comes back
            // holding the total.
            object[] parametros = new object[]
          {
               ConverterTipoArquivo(pTipoArquivo),
               pCodigoPromotora,
               "S",
               0,
               0,
               0
          };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVOS_CONSULTA_PAG, ref parametros);

            return Convert.ToInt32(parametros[parametros.Length - 1]);
        }

        public bool DownloadArquivoAWS(string pNomeBucket, string pNomeArquivo, string pDiretorioArquivo)
        {
            object[] parametros = new object[]
            {
                pNomeBucket,
                pNomeArquivo,
                pDiretorioArquivo
            };

            // The extra argument 600 is passed only in this call; every other query in this file
            // uses the two-argument form.
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVO_DOWNLOAD_AWS, ref parametros, 600);

            // A null DataSet, no tables or no rows in the first table all throw the generic
            // message. The method therefore never returns false: it either returns true or throws.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                throw new Exception("Erro no Download do arquivo! Contate o administrador do sistema!");

            // The outcome flag is read from the second table and the error text from the first.
            // Any PROCESSAMENTO value other than "ERROR" is treated as success.
            string processamento = Convert.ToString(ds.Tables[1].Rows[0]["PROCESSAMENTO"]);

            if (processamento == "ERROR")
                throw new System.Exception("Erro no Download do arquivo: " + Convert.ToString(ds.Tables[0].Rows[0]["MENSAGEM"]));

            return true;
        }

        /// <summary>
        /// Maps one file row by fixed column names. Convert.ToInt32 and Convert.ToDateTime throw on
        /// DBNull, so every id, type, promoter and date column must be filled for the row to
        /// convert. The text columns become empty strings on DBNull.
        /// </summary>
        private Arquivo PreencherDataSetArquivo(DataRow dr)
        {

            return new Arquivo
            {
                IdArquivo = Convert.ToInt32(dr["ARIDARQ"]),
                TipoArquivo = ConverterTipoArquivo(Convert.ToInt32(dr["ARTPARQ"])),
                StatusArquivo = ConverterStatusProcessamento(Convert.ToString(dr["ARSTATUS"])),
                DataCaptura = Convert.ToDateTime(dr["ARDTCAPT"]),
                UsuarioCaptura = Convert.ToString(dr["ARUSUCAPT"]),
                CodigoPromotora = Convert.ToInt32(dr["ARCODPROM"]),
                NomeArquivo = Convert.ToString(dr["ARNOMEARQ"]),
                DataEHoraInicio = Convert.ToDateTime(dr["ARDTHRINI"]),
                DataEHoraFim = Convert.ToDateTime(dr["ARDTHRFIM"]),
                Mensagem = Convert.ToString(dr["ARMENSAGEM"]),
                ChaveExterna1 = Convert.ToString(dr["ARCHVEXT1"]),
                ChaveExterna2 = Convert.ToString(dr["ARCHVEXT2"]),
                ChaveExterna3 = Convert.ToString(dr["ARCHVEXT3"]),
                ChaveExterna4 = Convert.ToString(dr["ARCHVEXT4"])
            };
        }

        #endregion

        public DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            object[] parametros = new object[]
            {
                pLoginUsuario
            };
            // Returns the procedure's DataSet unchanged, with the login as its only input, so the
            // shape of the tables is fixed by the procedure alone.
            return AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVO_DATASET_CSV, ref parametros);
        }

        public void IncluirParametroArquivo(ArquivoParametro pArquivo)
        {
            object[] parametros = new object[]
            {
                pArquivo.IdArquivo,
                pArquivo.Sequencial,
                pArquivo.Chave,
                pArquivo.Valor
            };

            // The array returned by TratarValoresNulos replaces the original, so whatever
            // substitution it makes is what the procedure receives.
            parametros = TratarValoresNulos(parametros);
            
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVO_INCLUIR_PARAMETRO, ref parametros);
        }

        public ArquivosParametros ConsultarParametrosArquivos(int pIdArquivo)
        {
            // Starts as an empty collection, so a file with no stored parameters yields an empty
            // list rather than null.
            ArquivosParametros parametros = new ArquivosParametros();

            object[] parametrosConsulta = new object[]
            {
                pIdArquivo,
            };

            parametrosConsulta = TratarValoresNulos(parametrosConsulta);
            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_ARQUIVO_CONSULTAR_PARAMETROS, ref parametrosConsulta);

            // Each level is checked before it is dereferenced. A null DataSet, a missing table or
            // an empty table all fall through to the empty collection.
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0] != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                parametros = PreencherDataSetParametrosArquivos(ds);
            }

            return parametros;
        }

        public void ExcluirParametrosArquivos(int pIdArquivo)
        {
            object[] parametros = new object[]
           {
                pIdArquivo
           };

            // Only the file id is sent, with no sequence number, so the deletion is scoped by file
            // rather than by a single parameter.
            parametros = TratarValoresNulos(parametros);
            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_ARQUIVO_EXCLUIR_PARAMETROS, ref parametros);
        }

        private ArquivosParametros PreencherDataSetParametrosArquivos(DataSet pDS)
        {
            ArquivosParametros parametros = new ArquivosParametros();

            foreach (DataRow linha in pDS.Tables[0].Rows)
            {
                // When ExisteCampo reports a column missing, the property falls back to 0 or
                // string.Empty, so a result lacking some columns still maps without throwing.
                ArquivoParametro parametro = new ArquivoParametro()
                {
                    IdArquivo = linha.ExisteCampo("APIDARQ") ? linha.FieldToInt("APIDARQ") : 0,
                    Sequencial = linha.ExisteCampo("APNRSEQ") ? linha.FieldToInt("APNRSEQ") : 0,
                    Chave = linha.ExisteCampo("APCHAVE") ? linha.FieldToString("APCHAVE") : string.Empty,
                    Valor = linha.ExisteCampo("APVALOR") ? linha.FieldToString("APVALOR") : string.Empty
                };

                parametros.Add(parametro);
            }

            return parametros;
        }
    }
}
