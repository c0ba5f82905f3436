namespace Repositorio.Entidades.TaltaRix.ProcessarLatromiLogins
{
    /// <summary>
    /// Sessão de usuário do Latromi LCP Manager (api/user-sessions); início e fim em ISO 8601, fim vazio enquanto aberta.
    /// </summary>
    public class retUserSessions
    {
        public string sessionId { get; set; }
        public string userName { get; set; }
        public string start { get; set; }
        public string end { get; set; }
    }
}
