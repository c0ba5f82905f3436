/*
 * Integration record action: 1 is Inserir and 2 is Alterar, so the default 0 matches neither.
 */
namespace Repositorio.Entidades
{
    public enum enuCadastroIntegracaoAcao
    {
        Inserir = 1,
        Alterar = 2
    }
}
