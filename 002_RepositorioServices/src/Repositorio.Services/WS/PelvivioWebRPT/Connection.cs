/*
 * DSN connection data filled by ODBC.findDSN; when Found is false, every other property is null.
 */
namespace Repositorio.Services.WS.PelvivioWebRPT
{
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
