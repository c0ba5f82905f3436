using DrateVio.Helpers;

namespace WebRPT.Util
{
    /// <summary>
    /// Dados da string de conexão do banco (servidor, porta, banco, usuário e senha) para a conexão ODBC dos relatórios.
    /// </summary>
    public class ConnectionString : hConnectionString
    {
        public ConnectionString(string pProvider, string pConnectionString)
            : base(pProvider, pConnectionString)
        {
        }
    }
}
