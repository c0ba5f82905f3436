/*
 * Parses a connection string with the generic DbConnectionStringBuilder. Each field is read from
 * the first of several alias keys that is present, so Npgsql-, SqlClient- and ODBC-style strings
 * fill the same properties.
 */
using System;
using System.Data.Common;

namespace DrateVio.Helpers
{
    /// <summary>
    /// Dados de uma string de conexão (servidor, porta, banco, usuário e senha), em qualquer das formas de chave usuais
    /// dos provedores (Npgsql, SqlClient, ODBC).
    /// </summary>
    public class hConnectionString
    {
        public string Servidor { get; private set; }
        public int? Porta { get; private set; }
        public string NomeBanco { get; private set; }
        public string Usuario { get; private set; }
        public string Senha { get; private set; }

        public hConnectionString(string pProvider, string pConnectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = pConnectionString };
            // Aliases are tried in order and the first one present wins: with both Host and Server
            // given, Host is used. Builder keys match without regard to case.
            Servidor = Valor(builder, "Host", "Server", "Data Source");
            string porta = Valor(builder, "Port");
            // A missing or empty Port leaves Porta null. "5432" gives 5432, and non-numeric text
            // throws FormatException.
            Porta = string.IsNullOrEmpty(porta) ? (int?)null : Convert.ToInt32(porta);
            NomeBanco = Valor(builder, "Database", "Initial Catalog");
            Usuario = Valor(builder, "Username", "User Id", "User", "Uid");
            Senha = Valor(builder, "Password", "Pwd");
        }

        private static string Valor(DbConnectionStringBuilder pBuilder, params string[] pChaves)
        {
            foreach (string chave in pChaves)
            {
                object valor;
                if (pBuilder.TryGetValue(chave, out valor))
                {
                    return Convert.ToString(valor);
                }
            }
            // Returns null when none of the aliases is present, so a missing key does not throw
            // here.
            return null;
        }
    }
}
