/*
 * Environment codes 1 and 2. The default value 0 matches no member.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura
{
    public enum Ambiente
    {
        Producao = 1,
        Homologacao = 2
    }
}
