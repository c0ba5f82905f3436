namespace Repositorio.Services.WS.PelvivioWebRPT
{
    /// <summary>
    /// Partes de uma string de conexão (servidor, porta, banco, usuário e senha).
    /// </summary>
    public class ConnectionString : NFsGatewayWS.ConnectionString
    {
        /// <summary>
        /// All the work is done by the NFsGatewayWS.ConnectionString constructor.
        /// </summary>
        public ConnectionString(string pProviderName, string pConnectionString)
            : base(pProviderName, pConnectionString)
        {
        }
    }
}
