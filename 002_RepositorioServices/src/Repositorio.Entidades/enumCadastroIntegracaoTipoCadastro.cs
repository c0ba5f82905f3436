/*
 * Integration record type; Veiculo is 1, so the default 0 matches no member.
 */
namespace Repositorio.Entidades
{
    public enum enumCadastroIntegracaoTipoCadastro
    {
        Veiculo = 1
    }
}
