namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem
{
    public class RequestJson
    {
    }
}
