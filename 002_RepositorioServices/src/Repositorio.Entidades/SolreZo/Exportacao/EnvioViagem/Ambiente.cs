/*
 * Environment codes 1 and 2. The default value 0 matches no member.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem
{
    public enum Ambiente
    {
        PRODUCAO = 1,
        HOMOLOGACAO = 2
    }
}
