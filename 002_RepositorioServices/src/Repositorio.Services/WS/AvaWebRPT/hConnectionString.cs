namespace Repositorio.Services.WS.AvaWebRPT
{
    public class hConnectionString
    {
        public hConnectionString()
        {
        }

        public hConnectionString(string pProviderName, string pConnectionString)
        {
        }

        public string Servidor { get; set; }
        public string Porta { get; set; }
        public string NomeBanco { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
