namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class Aferineu
    {
    }
}
