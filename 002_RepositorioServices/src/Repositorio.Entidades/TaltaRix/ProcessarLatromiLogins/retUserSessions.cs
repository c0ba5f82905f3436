namespace Repositorio.Entidades.TaltaRix.ProcessarLatromiLogins
{
    public class retUserSessions
    {
    }
}
