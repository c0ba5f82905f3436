using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DrateVio.Helpers
{
    /// <summary>
    /// Fontes de dados ODBC da máquina.
    /// </summary>
    public class hOdbcDataSource
    {
        /// <summary>
        /// Nomes dos drivers ODBC instalados: as seções de odbcinst.ini do unixODBC
        /// (na pasta de ODBCSYSINI, ou em /etc).
        /// </summary>
        public List<string> GetDriverNames()
        {
            string arquivo = Path.Combine(Environment.GetEnvironmentVariable("ODBCSYSINI") ?? "/etc", "odbcinst.ini");
            if (!File.Exists(arquivo))
            {
                return new List<string>();
            }
            return File.ReadAllLines(arquivo)
                .Select(x => x.Trim())
                .Where(x => x.StartsWith("[") && x.EndsWith("]") && x != "[ODBC]")
                .Select(x => x.Substring(1, x.Length - 2))
                .ToList();
        }
    }
}
