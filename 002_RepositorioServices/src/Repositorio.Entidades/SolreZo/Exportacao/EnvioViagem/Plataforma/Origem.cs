/*
 * Has no members, so an Origem carries no data.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Origem
    {
    }
}
