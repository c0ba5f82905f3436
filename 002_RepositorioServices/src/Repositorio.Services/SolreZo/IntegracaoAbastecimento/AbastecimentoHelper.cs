/*
 * Declares the public class AbastecimentoHelper, which has no members.
 */
namespace Repositorio.Services.SolreZo.IntegracaoAbastecimento
{
    public class AbastecimentoHelper
    {
    }
}
