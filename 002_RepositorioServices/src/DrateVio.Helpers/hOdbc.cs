namespace DrateVio.Helpers
{
    /// <summary>
    /// Fontes de dados ODBC (DSN) da máquina.
    /// </summary>
    public static class hOdbc
    {
        /// <summary>
        /// Servidor, porta, banco, usuário e senha do DSN (do odbc.ini do unixODBC); Found fica false quando o DSN não existe.
        /// </summary>
        public static Connection GetConnectionData(string pNomeDSN)
        {
            var dsn = Repositorio.Services.WS.PelvivioWebRPT.ODBC.findDSN(pNomeDSN);
            return new Connection { Found = dsn.Found, Host = dsn.Host, Port = dsn.Port, Database = dsn.Database, Username = dsn.Username, Password = dsn.Password };
        }
    }

    /// <summary>
    /// Dados de conexão de um DSN.
    /// </summary>
    public class Connection
    {
        public bool Found { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
