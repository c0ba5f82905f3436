namespace Repositorio.Entidades.SolreZo.Exportacao.AconKN
{
    public class RetornoWs
    {
    }
}
