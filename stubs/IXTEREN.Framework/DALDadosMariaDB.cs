// Stand-in for the maker's framework IXTEREN.Dados (the IDALDados implementation), written from its callers in IXTEREN.Back:
// stored procedures on MariaDB through MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;

namespace IXTEREN.Dados
{
    /// <summary>
    /// IDALDados sobre MariaDB. Os parâmetros da procedure vêm de MySqlCommandBuilder.DeriveParameters; um último
    /// parâmetro <c>OUT RETURN_VALUE INT</c>, que os chamadores não passam, é o código de retorno.
    /// Cada chamada abre e fecha a sua conexão, salvo entre BeginTrans e Commit/Rollback, quando todas usam a
    /// conexão e a transação da instância.
    /// </summary>
    internal class DALDadosMariaDB : IDALDados, IDadosParaLogin
    {
        #region Atributos
        private const string PARAMETRO_RETORNO = "RETURN_VALUE";

        private readonly string stringConexao;
        private MySqlConnection conexaoTransacao;
        private MySqlTransaction transacao;
        private MySqlConnection conexaoLeitor;
        private MySqlDataReader leitor;
        #endregion

        #region Construtores
        public DALDadosMariaDB(string pStringConexao)
        {
            stringConexao = pStringConexao;
        }
        #endregion

        #region IDadosParaLogin
        public string StringConexao()
        {
            return stringConexao;
        }
        #endregion

        #region Parâmetros posicionais
        public int ExecuteCmd(string pProc, ref object[] pParams)
        {
            object[] valores = pParams ?? new object[0];
            return Executar(pProc, CommandType.StoredProcedure, -1, cmd =>
            {
                List<MySqlParameter> parametros = LigarPosicionais(cmd, valores);
                cmd.ExecuteNonQuery();
                DevolverPosicionais(parametros, valores);
                return CodigoRetorno(cmd);
            });
        }

        public DataSet GetDataSet(string pProc)
        {
            object[] valores = new object[0];
            return GetDataSet(pProc, ref valores, -1);
        }

        public DataSet GetDataSet(string pProc, ref object[] pParams)
        {
            return GetDataSet(pProc, ref pParams, -1);
        }

        public DataSet GetDataSet(string pProc, ref object[] pParams, int pTimeOut)
        {
            object[] valores = pParams ?? new object[0];
            return Executar(pProc, CommandType.StoredProcedure, pTimeOut, cmd =>
            {
                List<MySqlParameter> parametros = LigarPosicionais(cmd, valores);
                DataSet ds = Preencher(cmd);
                DevolverPosicionais(parametros, valores);
                return ds;
            });
        }
        #endregion

        #region Parâmetros nomeados
        /// <summary>
        /// Os nomes (com ou sem '@') ligam-se aos parâmetros de mesmo nome da procedure; os tipos são os que ela declara.
        /// </summary>
        public DataSet GetDataSetSemValidacao(string pProc, string[] pNames, ref object[] pValues, DbType[] pTypes, ParameterDirection[] pDirs)
        {
            object[] valores = pValues;
            return Executar(pProc, CommandType.StoredProcedure, -1, cmd =>
            {
                List<MySqlParameter> parametros = LigarNomeados(cmd, pNames, valores);
                DataSet ds = Preencher(cmd);
                DevolverNomeados(parametros, valores, pDirs);
                return ds;
            });
        }

        public int ExecuteCmdSemValidacao(string pProc, string[] pNames, ref object[] pValues, DbType[] pTypes, ParameterDirection[] pDirs)
        {
            object[] valores = pValues;
            return Executar(pProc, CommandType.StoredProcedure, -1, cmd =>
            {
                List<MySqlParameter> parametros = LigarNomeados(cmd, pNames, valores);
                cmd.ExecuteNonQuery();
                DevolverNomeados(parametros, valores, pDirs);
                return CodigoRetorno(cmd);
            });
        }

        public void ExecuteCmdSemValidacao2(string pSql)
        {
            Executar(pSql, CommandType.Text, -1, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// Os valores de saída só chegam depois de lido o leitor; pCodRetorno é o que o parâmetro de retorno
        /// (ou o último de saída) tiver ao abrir o leitor, 0 se nada.
        /// </summary>
        public IDataReader ExecuteReader_REQUER_CLOSE_CONNECTION(string pProc, string[] pNames, ref object[] pValues, DbType[] pTypes, ParameterDirection[] pDirs, int pTimeout, out int pCodRetorno)
        {
            MySqlConnection conexao = transacao != null ? conexaoTransacao : AbrirConexao();
            MySqlCommand cmd = NovoComando(conexao, pProc, CommandType.StoredProcedure, pTimeout);
            LigarNomeados(cmd, pNames, pValues);
            leitor = cmd.ExecuteReader();
            if (transacao == null)
            {
                conexaoLeitor = conexao;
            }

            MySqlParameter saida = cmd.Parameters.Cast<MySqlParameter>().LastOrDefault(p => p.Direction != ParameterDirection.Input);
            pCodRetorno = Inteiro(saida?.Value);
            return leitor;
        }

        /// <summary>
        /// Uma INSERT com parâmetros por linha do leitor; sem mapeamento, as colunas do leitor com os mesmos nomes.
        /// </summary>
        public void ExecuteBulkCopy(string pTable, Dictionary<string, string> pColumnMappings, IDataReader pReader, int pBatchSize, int pCopyTimeout)
        {
            List<KeyValuePair<string, string>> colunas = (pColumnMappings ?? Enumerable.Range(0, pReader.FieldCount).ToDictionary(pReader.GetName, pReader.GetName)).ToList();
            string sql = string.Format("INSERT INTO `{0}` ({1}) VALUES ({2})", pTable,
                string.Join(", ", colunas.Select(c => "`" + c.Key + "`")), string.Join(", ", colunas.Select((c, i) => "@p" + i)));
            Executar(sql, CommandType.Text, pCopyTimeout, cmd =>
            {
                for (int i = 0; i < colunas.Count; i++)
                {
                    cmd.Parameters.Add(new MySqlParameter("@p" + i, null));
                }

                while (pReader.Read())
                {
                    for (int i = 0; i < colunas.Count; i++)
                    {
                        cmd.Parameters[i].Value = Valor(pReader[colunas[i].Value]);
                    }

                    cmd.ExecuteNonQuery();
                }

                return 0;
            });
        }

        public void CloseConnection()
        {
            leitor?.Dispose();
            leitor = null;
            conexaoLeitor?.Dispose();
            conexaoLeitor = null;
        }
        #endregion

        #region Transação
        public void BeginTrans()
        {
            conexaoTransacao = AbrirConexao();
            transacao = conexaoTransacao.BeginTransaction();
        }

        public void Commit()
        {
            try
            {
                transacao.Commit();
            }
            finally
            {
                EncerrarTransacao();
            }
        }

        /// <summary>
        /// Sem transação aberta (por exemplo, depois de um Commit que falhou) não faz nada.
        /// </summary>
        public void Rollback()
        {
            if (transacao == null)
            {
                return;
            }

            try
            {
                transacao.Rollback();
            }
            finally
            {
                EncerrarTransacao();
            }
        }

        private void EncerrarTransacao()
        {
            transacao?.Dispose();
            transacao = null;
            conexaoTransacao?.Dispose();
            conexaoTransacao = null;
        }
        #endregion

        #region Auxiliares
        /// <summary>
        /// Com Allow User Variables o SQL dado (ExecuteCmdSemValidacao2) segue como está, mesmo com variáveis @.
        /// </summary>
        private MySqlConnection AbrirConexao()
        {
            MySqlConnection conexao = new MySqlConnection(new MySqlConnectionStringBuilder(stringConexao) { AllowUserVariables = true }.ConnectionString);
            conexao.Open();
            return conexao;
        }

        private MySqlCommand NovoComando(MySqlConnection pConexao, string pTexto, CommandType pTipo, int pTimeout)
        {
            MySqlCommand cmd = new MySqlCommand(pTexto, pConexao, transacao) { CommandType = pTipo };
            if (pTimeout >= 0)
            {
                cmd.CommandTimeout = pTimeout;
            }

            return cmd;
        }

        /// <summary>
        /// Roda pAcao com um comando na conexão da transação aberta, ou numa conexão só sua, fechada ao fim.
        /// </summary>
        private T Executar<T>(string pTexto, CommandType pTipo, int pTimeout, Func<MySqlCommand, T> pAcao)
        {
            bool conexaoPropria = transacao == null;
            MySqlConnection conexao = conexaoPropria ? AbrirConexao() : conexaoTransacao;
            try
            {
                using (MySqlCommand cmd = NovoComando(conexao, pTexto, pTipo, pTimeout))
                {
                    return pAcao(cmd);
                }
            }
            finally
            {
                if (conexaoPropria)
                {
                    conexao.Dispose();
                }
            }
        }

        private static DataSet Preencher(MySqlCommand pCmd)
        {
            DataSet ds = new DataSet();
            using (MySqlDataAdapter adaptador = new MySqlDataAdapter(pCmd))
            {
                adaptador.Fill(ds);
            }

            return ds;
        }

        private static bool EhRetorno(MySqlParameter pParametro)
        {
            return MesmoNome(pParametro, PARAMETRO_RETORNO);
        }

        /// <summary>
        /// Compara o nome do parâmetro derivado (que vem com '@') com um nome dado com ou sem '@'.
        /// </summary>
        private static bool MesmoNome(MySqlParameter pParametro, string pNome)
        {
            return string.Equals(pParametro.ParameterName.TrimStart('@'), pNome.TrimStart('@'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Liga os valores, na ordem, aos parâmetros da procedure (menos o de retorno); o número tem de ser o mesmo.
        /// </summary>
        private static List<MySqlParameter> LigarPosicionais(MySqlCommand pCmd, object[] pValores)
        {
            MySqlCommandBuilder.DeriveParameters(pCmd);
            List<MySqlParameter> parametros = pCmd.Parameters.Cast<MySqlParameter>().Where(p => !EhRetorno(p)).ToList();
            if (parametros.Count != pValores.Length)
            {
                throw new ArgumentException(string.Format("{0}: {1} valor(es) para {2} parâmetro(s).", pCmd.CommandText, pValores.Length, parametros.Count));
            }

            for (int i = 0; i < parametros.Count; i++)
            {
                parametros[i].Value = Valor(pValores[i]);
            }

            return parametros;
        }

        private static void DevolverPosicionais(List<MySqlParameter> pParametros, object[] pValores)
        {
            for (int i = 0; i < pParametros.Count; i++)
            {
                if (pParametros[i].Direction != ParameterDirection.Input)
                {
                    pValores[i] = pParametros[i].Value;
                }
            }
        }

        /// <summary>
        /// Liga cada valor ao parâmetro da procedure de mesmo nome (com ou sem '@'); os que não forem dados ficam NULL.
        /// </summary>
        private static List<MySqlParameter> LigarNomeados(MySqlCommand pCmd, string[] pNomes, object[] pValores)
        {
            MySqlCommandBuilder.DeriveParameters(pCmd);
            List<MySqlParameter> parametros = new List<MySqlParameter>();
            for (int i = 0; i < pNomes.Length; i++)
            {
                string nome = pNomes[i];
                MySqlParameter parametro = pCmd.Parameters.Cast<MySqlParameter>().FirstOrDefault(p => MesmoNome(p, nome))
                    ?? throw new ArgumentException(string.Format("{0}: a procedure não tem o parâmetro {1}.", pCmd.CommandText, pNomes[i]));
                parametro.Value = Valor(pValores[i]);
                parametros.Add(parametro);
            }

            return parametros;
        }

        private static void DevolverNomeados(List<MySqlParameter> pParametros, object[] pValores, ParameterDirection[] pDirecoes)
        {
            for (int i = 0; i < pParametros.Count; i++)
            {
                if (pParametros[i].Direction != ParameterDirection.Input || (pDirecoes != null && pDirecoes[i] != ParameterDirection.Input))
                {
                    pValores[i] = pParametros[i].Value;
                }
            }
        }

        private static int CodigoRetorno(MySqlCommand pCmd)
        {
            return Inteiro(pCmd.Parameters.Cast<MySqlParameter>().FirstOrDefault(EhRetorno)?.Value);
        }

        private static int Inteiro(object pValor)
        {
            return pValor == null || pValor == DBNull.Value ? 0 : Convert.ToInt32(pValor);
        }

        /// <summary>
        /// null vira DBNull e um enum o seu valor inteiro; o resto vai como está.
        /// </summary>
        private static object Valor(object pValor)
        {
            if (pValor == null)
            {
                return DBNull.Value;
            }

            if (pValor is Enum)
            {
                return Convert.ChangeType(pValor, Enum.GetUnderlyingType(pValor.GetType()));
            }

            return pValor;
        }
        #endregion
    }
}
