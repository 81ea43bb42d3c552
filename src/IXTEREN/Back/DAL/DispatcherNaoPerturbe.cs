/*
 * Manages the Não Perturbe phone list: it registers an imported file, extracts the list to a CSV,
 * and looks up, adds and removes single numbers and filter options. Most methods pass a positional
 * object array to a stored procedure through AcessoTabelasIXTEREN. Extraction works differently.
 * It pulls server, database, user and password out of the current connection string, builds an
 * EXEC text for a bcp queryout command, and writes that command into a hidden cmd.exe.
 * Single-number lookups map their first row with PreencherDataSetNaoPerturbe.
 */
using IXTEREN.Back.DML;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;

namespace IXTEREN.Back.DAL
{
    internal class DispatcherNaoPerturbe : DispatcherBaseJD
    {
        private const string PROC_NAOPERTURBE_CAPTURARAQUIVO = "JD_SP_NAOPERTURBE_CAPTURARARQUIVO";

        private const string PROC_NAOPERTURBE_EXTRAIRAQUIVO_BCP = "JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_BCP";

        private const string PROC_NAOPERTURBE_EXTRAIRAQUIVO = "JD_SP_NAOPERTURBE_EXTRAIRARQUIVO_V2";

        private const string PROC_NAOPERTURBE_CONSULTAR_TELEFONE = "JD_SP_NAOPERTURBE_CONSULTAR_TELEFONE";

        private const string PROC_NAOPERTURBE_INCLUIR = "JD_SP_NAOPERTURBE_INCLUIR";

        private const string PROC_NAOPERTURBE_EXCLUIR = "JD_SP_NAOPERTURBE_EXCLUIR";

        private const string PROC_NAOPERTURBE_FILTROS_CONSULTAR = "JD_SP_NAOPERTURBE_FILTROS_CONSULTAR";

        /// <summary>
        /// Registers the named file together with the current local time. When the first row's
        /// MSGERRO is not blank, it is raised as a plain Exception carrying that text.
        /// </summary>
        public void CapturarArquivoNaoPerturbe(string pNomeArquivo)
        {
            object[] aParams = new object[]
            {
                pNomeArquivo,
                DateTime.Now,
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_NAOPERTURBE_CAPTURARAQUIVO, ref aParams);

            if (ds != null && ds.Tables.Count > 0)
            {
                int codigoRetorno = Convert.ToInt32(ds.Tables[0].Rows[0]["CODERRO"]);
                string mensagemErro = Convert.ToString(ds.Tables[0].Rows[0]["MSGERRO"]);
                if (!String.IsNullOrWhiteSpace(mensagemErro))
                {
                    throw new Exception(mensagemErro);
                }
            }
        }

        /// <summary>
        /// Returns only the generated file name. The extraction runs in the separate cmd.exe
        /// process and the method does not wait for it, so the file may not yet exist or be
        /// complete when the caller gets the name.
        /// </summary>
        public string ExtrairArquivoNaoPerturbe(string pDiretorioBCP, string pDiretorioExtracao, string pLoginUsuario, string pOrigem, string pDDD)
        {
            string stringConexao = ((Dados.IDadosParaLogin)(AcessoTabelasIXTEREN.dados)).StringConexao();
            string srvName = ObterNomeServidor(stringConexao);
            string nomeBase = ObterNomeBase(stringConexao);
            string user = ObterUsuario(stringConexao);
            string senha = ObterSenha(stringConexao);

            // The name is built from local time in ddMMyyyyHHmmss form, so two extractions started
            // within the same second get the same file name.
            string nomeArquivoNP = "NAOPERTURBE_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".csv";

            // The procedure is qualified as base..procedure, meaning the database from Initial
            // Catalog with its default schema. This is needed because bcp opens its own connection
            // with the -S, -U and -P values. Each argument goes through EscaparParametro before it
            // is placed inside single quotes.
            string sqlProc = $"EXEC {nomeBase}..{PROC_NAOPERTURBE_EXTRAIRAQUIVO} @LOGIN='{EscaparParametro(pLoginUsuario)}',@ORIGEM='{EscaparParametro(pOrigem)}',@DDD='{EscaparParametro(pDDD)}'";

            // QUERYOUT writes the rows returned by the EXEC text to the CSV. -c selects character
            // mode and -C 65001 selects the UTF-8 code page. In the verbatim string, each doubled
            // quote becomes one double-quote character around a path or value.
            string comandoBCP = string.Format(@"""{0}"" ""{1}"" QUERYOUT ""{2}"" -c -C 65001 -t -S ""{3}"" -U ""{4}"" -P ""{5}""",
                Path.Combine(pDiretorioBCP, "BCP.exe"),
                sqlProc,
                Path.Combine(pDiretorioExtracao, nomeArquivoNP),
                srvName,
                user,
                senha);

            ProcessStartInfo info = new ProcessStartInfo("cmd.exe");
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            // UseShellExecute must be false for .NET to allow the input and output redirection set
            // above.
            info.UseShellExecute = false;
            info.CreateNoWindow = true;

            Process p = Process.Start(info);
            // Starting the asynchronous read drains cmd.exe's output, so the child does not stall
            // on a full pipe.
            p.BeginOutputReadLine();

            // The command is written as a single line, and stdin is then closed, so cmd.exe exits
            // after running it.
            p.StandardInput.WriteLine(comandoBCP);
            p.StandardInput.Flush();
            p.StandardInput.Close();

            return nomeArquivoNP;
        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b inside the quoted literal. It also
        /// removes double quotes, percent signs, carriage returns and line feeds. A null value is
        /// returned unchanged.
        /// </summary>
        private static string EscaparParametro(string pValor)
        {
            if (pValor == null)
            {
                return pValor;
            }
            return pValor.Replace("'", "''")
                .Replace("\"", string.Empty)
                .Replace("%", string.Empty)
                .Replace("\r", string.Empty)
                .Replace("\n", string.Empty);
        }

        /// <summary>
        /// Splits the connection string on ';' and each pair on '=', then returns the text after
        /// the first '=' of the first pair whose key contains "Initial Catalog". For "Data
        /// Source=SRV;Initial Catalog=BASEX" the result is "BASEX". The match is a case-sensitive
        /// substring test, nothing is trimmed, and an empty string comes back when no key matches.
        /// </summary>
        private static string ObterNomeBase(string pStringConexao)
        {
            string[] cfgStr = pStringConexao.Split(';');
            foreach (string confStr in cfgStr)
            {
                string[] c = confStr.Split('=');
                if (c[0].IndexOf("Initial Catalog") >= 0)
                {
                    return c[1];
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Same parsing as ObterNomeBase, keyed on "Data Source".
        /// </summary>
        private static string ObterNomeServidor(string pStringConexao)
        {
            string[] cfgStr = pStringConexao.Split(';');
            foreach (string confStr in cfgStr)
            {
                string[] c = confStr.Split('=');
                if (c[0].IndexOf("Data Source") >= 0)
                {
                    return c[1];
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Same parsing, keyed on "User ID". A string that names the user with another key, such as
        /// "UID", yields an empty string.
        /// </summary>
        private static string ObterUsuario(string pStringConexao)
        {
            string[] cfgStr = pStringConexao.Split(';');
            foreach (string confStr in cfgStr)
            {
                string[] c = confStr.Split('=');
                if (c[0].IndexOf("User ID") >= 0)
                {
                    return c[1];
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Same parsing, keyed on "Password".
        /// </summary>
        private static string ObterSenha(string pStringConexao)
        {
            string[] cfgStr = pStringConexao.Split(';');
            foreach (string confStr in cfgStr)
            {
                string[] c = confStr.Split('=');
                if (c[0].IndexOf("Password") >= 0)
                {
                    return c[1];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the first row is mapped, and null is returned when the number and CPF match
        /// nothing.
        /// </summary>
        public NaoPerturbe ConsultarTelefoneNaoPerturbe(string pNumeroTelefone, string pCPF)
        {
            object[] aParams = new object[] { 
                pNumeroTelefone,
                pCPF
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_NAOPERTURBE_CONSULTAR_TELEFONE, ref aParams);

            NaoPerturbe aNP = null;
            if (ds.Tables[0].Rows.Count > 0)
            {
                aNP = PreencherDataSetNaoPerturbe(ds.Tables[0].Rows[0]);
            }

            return aNP;
        }

        /// <summary>
        /// A return value of 1 from ExecutarRequisicao is treated as the number already being on
        /// the list and raised as an Exception. Any other value counts as success. The current
        /// local time goes as the last parameter.
        /// </summary>
        public void IncluirTelefoneNaoPerturbe(string pNumeroTelefone, string pCPF, string pOrigem, string pEmpresa, int pCodigoUsuario)
        {
            object[] aParams = new object[] {
                pNumeroTelefone, 
                pCPF,
                pOrigem,
                pEmpresa,
                pCodigoUsuario,
                DateTime.Now
            };


            if (AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_NAOPERTURBE_INCLUIR, ref aParams) == 1)
            {
                throw new System.Exception("Telefone já cadastrado na lista Não Perturbe!");
            }
        }

        /// <summary>
        /// Sends the number, the acting user and the current local time. The return value is not
        /// checked.
        /// </summary>
        public void ExcluirTelefoneNaoPerturbe(string pNumeroTelefone, int pCodigoUsuario)
        {
            object[] aParams = new object[] {
                pNumeroTelefone,
                pCodigoUsuario,
                DateTime.Now
            };

            AcessoTabelasIXTEREN.ExecutarRequisicao(PROC_NAOPERTURBE_EXCLUIR, ref aParams);
        }

        /// <summary>
        /// Returns an empty list, not null, when the first table has no rows. TipoFiltro on each
        /// item simply echoes the requested type.
        /// </summary>
        public List<FiltrosNaoPerturbe> ConsultarFiltrosNaoPerturbe(string pTipoFiltro)
        {
            object[] aParams = new object[] { 
                pTipoFiltro
            };

            DataSet ds = AcessoTabelasIXTEREN.ObterRegistros(PROC_NAOPERTURBE_FILTROS_CONSULTAR, ref aParams);

            List<FiltrosNaoPerturbe> aLista = new List<FiltrosNaoPerturbe>();
            foreach (DataRow drFiltrosNP in ds.Tables[0].Rows)
            {
                aLista.Add(new FiltrosNaoPerturbe
                {
                    TipoFiltro = pTipoFiltro,
                    Codigo = Convert.ToString(drFiltrosNP["FLNPDESCR"]),
                    Descricao = Convert.ToString(drFiltrosNP["FLNPDESCR"])
                });
            }

            return aLista;
        }

        /// <summary>
        /// Convert.ToDateTime and ToInt32 throw on DBNull, so the four date columns and NPCODUSU
        /// must hold values in every row mapped here.
        /// </summary>
        public NaoPerturbe PreencherDataSetNaoPerturbe(DataRow dr)
        {
            NaoPerturbe aNP = new NaoPerturbe();
            aNP.DataArquivo = Convert.ToDateTime(dr["NPDTARQ"]);
            aNP.DataBloqueio = Convert.ToDateTime(dr["NPDTBLOQ"]);
            aNP.DataInicioBloqueio = Convert.ToDateTime(dr["NPDTINIBLOQ"]);
            aNP.DataLancamento = Convert.ToDateTime(dr["NPDTLNC"]);
            aNP.Empresa = Convert.ToString(dr["NPEMPRESA"]);
            aNP.NumeroTelefone = Convert.ToString(dr["NPTELEFONE"]);
            aNP.CPF = Convert.ToString(dr["NPCPF"]);
            aNP.Origem = Convert.ToString(dr["NPORIGEM"]);
            aNP.TipoLancamento = Convert.ToString(dr["NPTPLNC"]);
            aNP.CodigoUsuario = Convert.ToInt32(dr["NPCODUSU"]);

            return aNP;
        }
    }
}
