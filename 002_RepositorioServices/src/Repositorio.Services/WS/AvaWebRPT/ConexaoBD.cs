/*
 * Holds database connection settings as plain strings: server, port, database, user and password.
 */
namespace Repositorio.Services.WS.AvaWebRPT
{
    public class ConexaoBD
    {
        public string servidor { get; set; }
        public string porta { get; set; }
        public string banco { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
    }
}
