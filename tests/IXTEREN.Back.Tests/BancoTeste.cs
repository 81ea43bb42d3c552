using System;
using System.Data;
using System.IO;
using MySqlConnector;

namespace IXTEREN.Back.Tests
{
    /// <summary>
    /// SQL direto no banco local, para preparar linhas de tabelas que nenhum Bo grava.
    /// Os valores vão como parâmetros @p0, @p1...
    /// </summary>
    internal static class BancoTeste
    {
        private static readonly Random sorteio = new Random();

        private static MySqlCommand Comando(MySqlConnection pConexao, string pSql, object[] pValores)
        {
            MySqlCommand cmd = new MySqlCommand(pSql, pConexao);
            for (int i = 0; i < pValores.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, pValores[i] ?? DBNull.Value);
            return cmd;
        }

        private static MySqlConnection Conectar()
        {
            MySqlConnection conexao = new MySqlConnection(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "BPOBACKEND.udl")).Trim());
            conexao.Open();
            return conexao;
        }

        public static int Executar(string pSql, params object[] pValores)
        {
            using (MySqlConnection conexao = Conectar())
                return Comando(conexao, pSql, pValores).ExecuteNonQuery();
        }

        public static object Valor(string pSql, params object[] pValores)
        {
            using (MySqlConnection conexao = Conectar())
                return Comando(conexao, pSql, pValores).ExecuteScalar();
        }

        /// <summary>
        /// Número ao acaso para chaves únicas de cada teste.
        /// </summary>
        public static int Numero()
        {
            lock (sorteio)
                return sorteio.Next(100000, 999999999);
        }
    }
}
