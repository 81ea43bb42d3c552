/*
 * Stores and reads the 'não perturbe' phone block list. Each public method calls one stored
 * procedure through AcessoTabelasJD with a parameter array whose order must match the procedure,
 * then turns the returned DataSet or return code into NaoPerturbe or FiltrosNaoPerturbe objects,
 * or into an exception. ExtrairArquivoNaoPerturbe works differently: it parses server, database,
 * user and password out of the current connection string with four small parsers and starts the
 * bcp utility to write the extraction procedure's rows to a CSV file. Capture, inclusion and
 * exclusion pass DateTime.Now as their timestamp argument. PreencherDataSetNaoPerturbe is the
 * row-to-object mapping used by the phone lookup.
 */
using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using TELVOVIO.BPOBack.DML;

namespace TELVOVIO.BPOBack.DAL
{
    /// <summary>
    /// Holds no fields of its own; every method builds its parameter array fresh, so calls do not
    /// depend on each other's order.
    /// </summary>
    internal class DispatcherNaoPerturbe : DispatcherBaseJD
    {
        #region CONSTANTES

        private const String PROC_NAOPERTURBE_CAPTURARAQUIVO = "JD_SP_NAOPERTURBE_CAPTURARARQUIVO";

        private const String PROC_NAOPERTURBE_EXTRAIRAQUIVO_BCP = "JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_BCP";
        /// <summary>
        /// This _V2 procedure is the one named in the bcp query; its result set becomes the rows of
        /// the exported CSV.
        /// </summary>
        private const String PROC_NAOPERTURBE_EXTRAIRAQUIVO = "JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_V2";

        private const String PROC_NAOPERTURBE_CONSULTAR_TELEFONE = "JD_SP_NAOPERTURBE_CONSULTAR_TELEFONE";
        private const String PROC_NAOPERTURBE_INCLUIR = "JD_SP_NAOPERTURBE_INCLUIR";
        private const String PROC_NAOPERTURBE_EXCLUIR = "JD_SP_NAOPERTURBE_EXCLUIR";

        private const String PROC_NAOPERTURBE_FILTROS_CONSULTAR = "JD_SP_NAOPERTURBE_FILTROS_CONSULTAR";

        #endregion

        /// <summary>
        /// Captura o arquivo não perturbe.
        /// </summary>
        /// <param name="pNomeArquivo"></param>
        public void CapturarArquivoNaoPerturbe(String pNomeArquivo)
        {
            // The procedure receives the file name first and the capture timestamp second, taken
            // from the local clock.
            Object[] prms = new object[] { pNomeArquivo, DateTime.Now };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherNaoPerturbe.PROC_NAOPERTURBE_CAPTURARAQUIVO, ref prms);

            // A null or table-less result counts as success; when a table is present, its first
            // row is read unconditionally, so it must exist.
            if ((ds != null) && (ds.Tables.Count > 0))
            {
                // Recupera cod e descr, caso ocorrem esta acusará erro, senão ok!
                Int32 codErro = Convert.ToInt32(ds.Tables[0].Rows[0]["CODERRO"]);
                String msgErro = Convert.ToString(ds.Tables[0].Rows[0]["MSGERRO"]);

                // Only a non-blank MSGERRO raises, and its text becomes the exception message;
                // blank or whitespace means the capture went through.
                if (!String.IsNullOrWhiteSpace(msgErro))
                {
                    throw new Exception(msgErro);
                }
            }
        }

        /// <summary>
        /// Extrai o arquivo não perturbe.
        /// </summary>
        /// <param name="pDiretorioBCP"></param>
        /// <param name="pDiretorioExtracao"></param>
        /// <param name="pLoginUsuario"></param>
        /// <param name="pOrigem"></param>
        /// <param name="pDDD"></param>
        /// <returns></returns>
        public String ExtrairArquivoNaoPerturbe(String pDiretorioBCP, String pDiretorioExtracao, String pLoginUsuario, String pOrigem, String pDDD)
        {
            // The raw connection string is needed because bcp runs as a separate process and must
            // be given the server and credentials on its command line.
            String stringConexao = (AcessoTabelasJD.dados as IXTEREN.Dados.IDadosParaLogin).StringConexao();

            // Each parser returns an empty string when its key is absent, which then reaches bcp
            // as an empty quoted argument.
            String nomeServidor = ObterNomeServidor(stringConexao);
            String nomeBase = ObterNomeBase(stringConexao);
            String usuario = ObterUsuario(stringConexao);
            String senha = ObterSenha(stringConexao);

            // Gerar o nome do arquivo.
            String nomeArquivo = "NAOPERTURBE_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".csv";

            // Instrução sql para execução do comando.
            String queryIn = "EXEC " + nomeBase + ".." + DispatcherNaoPerturbe.PROC_NAOPERTURBE_EXTRAIRAQUIVO + " @LOGIN='" + EscaparValor(pLoginUsuario) + "',@ORIGEM='" + EscaparValor(pOrigem) + "',@DDD='" + EscaparValor(pDDD) + "'";

            // Montagem da instrução para envio da execução do programa.
            String executavelBCP = Path.Combine(pDiretorioBCP, "BCP.exe"); // Diretorio do BCP.
            // The EXEC text built above goes in as bcp's quoted query argument, using the
            // base..procedure form so the default schema applies, e.g. EXEC
            // DB..JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_V2 @LOGIN='x',@ORIGEM='y',@DDD='z'. Double
            // quotes are stripped from the output path so it cannot end its quoted argument early.
            // The file name carries a stamp down to the second, so two exports in the same second
            // get the same name. -c writes character data and -C 65001 selects the UTF-8 code
            // page.
            String queryOut = String.Format("\"{0}\" QUERYOUT \"{1}\" -c -C 65001 -t -S \"{2}\" -U \"{3}\" -P \"{4}\"",
                queryIn, Path.Combine(pDiretorioExtracao, nomeArquivo).Replace("\"", String.Empty), // Query de entrada, arquivo de saida.
                nomeServidor, usuario, senha); // Servidor, usuário e senha.

            // Executa o programa BCP diretamente com os argumentos montados.
            Process process = Process.Start(
                new ProcessStartInfo(executavelBCP, queryOut)
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
            // Standard input is closed at once, so nothing is ever fed to bcp.
            process.StandardInput.Close();
            // Output is read asynchronously with no handler attached, which keeps the redirected
            // pipe drained; the method does not wait for the process to exit.
            process.BeginOutputReadLine();

            // Only the bare file name is returned, not the full path, and the export may still be
            // running when the caller receives it.
            return nomeArquivo;
        }

        /// <summary>
        /// Escapa aspas simples e remove aspas duplas de um valor usado na instrução.
        /// </summary>
        /// <param name="pValor"></param>
        /// <returns></returns>
        private static String EscaparValor(String pValor)
        {
            // A null argument becomes an empty string, so the parameter is sent as ''.
            if (pValor == null)
            {
                return String.Empty;
            }

            // Doubling single quotes keeps the value inside its T-SQL literal, e.g. d'agua becomes
            // d''agua. Double quotes are removed because the whole query sits inside a
            // double-quoted bcp argument.
            return pValor.Replace("'", "''").Replace("\"", String.Empty);
        }

        /// <summary>
        /// Recupera o nome da base da string de conexão.
        /// </summary>
        /// <param name="pStringConexao"></param>
        /// <returns></returns>
        private static String ObterNomeBase(String pStringConexao)
        {
            // Splits on ';' into key=value pieces, e.g. "Data Source=SRV;Initial Catalog=DB"
            // yields "Data Source=SRV" and "Initial Catalog=DB".
            String[] splitStringConexao = pStringConexao.Split(new Char[] { ';' });

            foreach (String split in splitStringConexao)
            {
                String[] chaveValor = split.Split(new Char[] { '=' });

                // The match is a case-sensitive substring test on the key part, so leading spaces
                // before the key still match, but "initial catalog" does not.
                if (chaveValor[0].IndexOf("Initial Catalog") >= 0)
                {
                    // Returns the text between the first and second '=' of the matching piece;
                    // "Initial Catalog=DB" gives "DB".
                    return chaveValor[1];
                }
            }

            // An empty string means the key was not found.
            return String.Empty;
        }

        /// <summary>
        /// Recupera o nome da servidor da string de conexão.
        /// </summary>
        /// <param name="pStringConexao"></param>
        /// <returns></returns>
        private static String ObterNomeServidor(String pStringConexao)
        {
            String[] splitStringConexao = pStringConexao.Split(new Char[] { ';' });

            foreach (String split in splitStringConexao)
            {
                String[] chaveValor = split.Split(new Char[] { '=' });

                // Same parsing as ObterNomeBase, keyed on "Data Source"; "Server=" or "data
                // source=" would not match.
                if (chaveValor[0].IndexOf("Data Source") >= 0)
                {
                    return chaveValor[1];
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Same parsing as ObterNomeBase, keyed on the exact casing "User ID"; "User Id" or "UID"
        /// return empty.
        /// </summary>
        private static String ObterUsuario(String pStringConexao)
        {
            String[] splitStringConexao = pStringConexao.Split(new Char[] { ';' });

            foreach (String split in splitStringConexao)
            {
                String[] chaveValor = split.Split(new Char[] { '=' });

                if (chaveValor[0].IndexOf("User ID") >= 0)
                {
                    return chaveValor[1];
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Same parsing as ObterNomeBase, keyed on "Password"; a "Pwd" key is not recognised and
        /// yields an empty string.
        /// </summary>
        private static String ObterSenha(String pStringConexao)
        {
            String[] splitStringConexao = pStringConexao.Split(new Char[] { ';' });

            foreach (String split in splitStringConexao)
            {
                String[] chaveValor = split.Split(new Char[] { '=' });

                if (chaveValor[0].IndexOf("Password") >= 0)
                {
                    return chaveValor[1];
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Consulta as informações do telefone não perturbe.
        /// </summary>
        /// <param name="pNumeroTelefone"></param>
        /// <param name="pCPF"></param>
        /// <returns></returns>
        public NaoPerturbe ConsultarTelefoneNaoPerturbe(String pNumeroTelefone, String pCPF)
        {
            // Parameter order is phone number, then CPF.
            Object[] prms = new object[] { pNumeroTelefone, pCPF };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherNaoPerturbe.PROC_NAOPERTURBE_CONSULTAR_TELEFONE, ref prms);

            NaoPerturbe naoPerturbe = null;

            // The result is expected to be non-null with at least one table; only the row count is
            // checked.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Pegamos o primeiro registro
                naoPerturbe = PreencherDataSetNaoPerturbe(ds.Tables[0].Rows[0]);
            }

            // Null tells the caller the phone is not on the list; when several rows match, only
            // the first is mapped.
            return naoPerturbe;
        }

        /// <summary>
        /// Inclui um telefone na lista de não perturbe.s
        /// </summary>
        /// <param name="pNumeroTelefone"></param>
        /// <param name="pCPF"></param>
        /// <param name="pOrigem"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pCodigoUsuario"></param>
        public void IncluirTelefoneNaoPerturbe(String pNumeroTelefone, String pCPF, String pOrigem, String pEmpresa, Int32 pCodigoUsuario)
        {
            // Order is phone, CPF, origin, company, user code, then the local timestamp.
            Object[] prm = new Object[] { pNumeroTelefone, pCPF, pOrigem, pEmpresa, pCodigoUsuario, DateTime.Now };
            Int32 retorno = AcessoTabelasJD.ExecutarRequisicao(DispatcherNaoPerturbe.PROC_NAOPERTURBE_INCLUIR, ref prm);

            // A return code of 1 is read as a duplicate phone; any other value is accepted without
            // complaint.
            if (retorno == 1)
            {
                throw new Exception("Telefone já cadastrado na lista Não Perturbe!");
            }
        }

        /// <summary>
        /// Exclui o telefone da lista de não perturbe
        /// </summary>
        /// <param name="pNumeroTelefone"></param>
        /// <param name="pCodigoUsuario"></param>
        public void ExcluirTelefoneNaoPerturbe(String pNumeroTelefone, Int32 pCodigoUsuario)
        {
            Object[] prm = new Object[] { pNumeroTelefone, pCodigoUsuario, DateTime.Now };
            // The return code is ignored, so excluding a phone that is not listed raises nothing
            // here.
            AcessoTabelasJD.ExecutarRequisicao(DispatcherNaoPerturbe.PROC_NAOPERTURBE_EXCLUIR, ref prm);
        }

        /// <summary>
        /// Consulta os Filtros Não Perturbe.
        /// </summary>
        /// <param name="pTipoFiltro"></param>
        /// <returns></returns>
        public List<FiltrosNaoPerturbe> ConsultarFiltrosNaoPerturbe(String pTipoFiltro)
        {
            Object[] prms = new object[] { pTipoFiltro };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherNaoPerturbe.PROC_NAOPERTURBE_FILTROS_CONSULTAR, ref prms);
            List<FiltrosNaoPerturbe> lFiltros = new List<FiltrosNaoPerturbe>();

            // One FiltrosNaoPerturbe per row, each tagged with the requested filter type; no rows
            // yields an empty list.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                lFiltros.Add(new FiltrosNaoPerturbe()
                               {
                                   TipoFiltro = pTipoFiltro,
                                   Codigo = Convert.ToString(dr["FLNPDESCR"]),
                                   Descricao = Convert.ToString(dr["FLNPDESCR"])
                               });
            }

            return lFiltros;
        }

        /// <summary>
        /// Maps the NP* columns onto NaoPerturbe. A DBNull in a date or NPCODUSU column makes
        /// Convert throw, while DBNull string columns become empty strings.
        /// </summary>
        public NaoPerturbe PreencherDataSetNaoPerturbe(DataRow dr)
        {
            return new NaoPerturbe()
            {
                DataArquivo = Convert.ToDateTime(dr["NPDTARQ"]),
                DataBloqueio = Convert.ToDateTime(dr["NPDTBLOQ"]),
                DataInicioBloqueio = Convert.ToDateTime(dr["NPDTINIBLOQ"]),
                DataLancamento = Convert.ToDateTime(dr["NPDTLNC"]),
                Empresa = Convert.ToString(dr["NPEMPRESA"]),
                NumeroTelefone = Convert.ToString(dr["NPTELEFONE"]),
                CPF = Convert.ToString(dr["NPCPF"]),
                Origem = Convert.ToString(dr["NPORIGEM"]),
                TipoLancamento = Convert.ToString(dr["NPTPLNC"]),
                CodigoUsuario = Convert.ToInt32(dr["NPCODUSU"])
            };
        }
    }
}
