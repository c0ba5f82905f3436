/*
 * Reads unixODBC-style ini files to find the connection settings of a named DSN. findDSN checks up
 * to three files in a fixed order and takes the first one that contains the section. LerSecao
 * pulls that section's key/value pairs, and Valor picks the first of several accepted key
 * spellings, so one field can come from differently named keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Repositorio.Services.WS.PelvivioWebRPT
{
    /// <summary>
    /// Fontes de dados ODBC (DSN) cadastradas no unixODBC (odbc.ini do usuário e do sistema).
    /// </summary>
    public class ODBC
    {
        /// <summary>
        /// Dados de conexão do DSN; Found fica false quando o DSN não existe.
        /// </summary>
        public static Connection findDSN(string pNomeDSN)
        {
            // The search order is the file named by ODBCINI, then ~/.odbc.ini in the user's
            // profile, then /etc/odbc.ini. An unset variable gives null and is filtered out below.
            var arquivos = new[]
            {
                Environment.GetEnvironmentVariable("ODBCINI"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".odbc.ini"),
                "/etc/odbc.ini"
            };
            foreach (var arquivo in arquivos.Where(x => !string.IsNullOrEmpty(x) && File.Exists(x)))
            {
                var secao = LerSecao(arquivo, pNomeDSN);
                if (secao != null)
                {
                    // A section that is found but has none of these keys still yields Found =
                    // true, with the matching fields left null.
                    return new Connection
                    {
                        Found = true,
                        Host = Valor(secao, "Servername", "Server", "Host"),
                        Port = Valor(secao, "Port"),
                        Database = Valor(secao, "Database"),
                        Username = Valor(secao, "Username", "UserName", "UID", "User"),
                        Password = Valor(secao, "Password", "PWD")
                    };
                }
            }
            return new Connection { Found = false };
        }

        private static Dictionary<string, string> LerSecao(string pArquivo, string pSecao)
        {
            Dictionary<string, string> secao = null;
            foreach (var linha in File.ReadAllLines(pArquivo).Select(x => x.Trim()))
            {
                if (linha.StartsWith("["))
                {
                    if (secao != null)
                    {
                        // The next header ends the wanted section, so keys from later sections are
                        // never mixed in; if no header matches, the method returns null.
                        break;
                    }
                    if (string.Equals(linha.Trim('[', ']'), pSecao, StringComparison.OrdinalIgnoreCase))
                    {
                        secao = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    }
                }
                else if (secao != null && linha.Contains("="))
                {
                    // Lines are split at the first '=', so "PWD=a=b" stores key PWD with value
                    // "a=b", and a repeated key keeps its last value.
                    secao[linha.Substring(0, linha.IndexOf('=')).Trim()] = linha.Substring(linha.IndexOf('=') + 1).Trim();
                }
            }
            return secao;
        }

        private static string Valor(Dictionary<string, string> pSecao, params string[] pChaves)
        {
            // Keys are tried in the order given and looked up case-insensitively; with both
            // UID=app and User=x, Username becomes app because UID comes before User in the list.
            return pChaves.Where(pSecao.ContainsKey).Select(x => pSecao[x]).FirstOrDefault();
        }
    }
}
