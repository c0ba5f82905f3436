/*
 * Splits a provider connection string into server, port, database, user and password. Each
 * property tries several keyword spellings, so Npgsql-style and SQL Server-style strings fill the
 * same properties.
 */
using System.Data.Common;

namespace Repositorio.Services.NFsGatewayWS
{
    /// <summary>
    /// Partes de uma string de conexão (Npgsql ou SQL Server): servidor, porta, banco, usuário e senha.
    /// </summary>
    public class ConnectionString
    {
        public ConnectionString()
        {
        }

        public ConnectionString(string pProviderName, string pConnectionString)
        {
            var partes = new DbConnectionStringBuilder { ConnectionString = pConnectionString };
            Servidor = Valor(partes, "Host", "Server", "Data Source");
            // With no Port key, the port depends on the provider. "System.Data.SqlClient" gets
            // 1433, and any other provider name, null included, gets 5432.
            Porta = Valor(partes, "Port") ?? (pProviderName == "System.Data.SqlClient" ? "1433" : "5432");
            NomeBanco = Valor(partes, "Database", "Initial Catalog");
            Usuario = Valor(partes, "Username", "User Id", "User ID", "UID");
            Senha = Valor(partes, "Password", "PWD");
        }

        public string Servidor { get; set; }
        public string Porta { get; set; }
        public string NomeBanco { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }

        /// <summary>
        /// Returns the first listed key present in the builder, so the order of pNomes sets the
        /// priority; returns null when none of them is found.
        /// </summary>
        private static string Valor(DbConnectionStringBuilder pPartes, params string[] pNomes)
        {
            foreach (var nome in pNomes)
            {
                object valor;
                if (pPartes.TryGetValue(nome, out valor))
                {
                    return valor.ToString();
                }
            }
            return null;
        }
    }
}
