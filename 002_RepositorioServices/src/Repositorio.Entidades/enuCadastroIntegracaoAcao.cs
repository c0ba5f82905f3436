namespace Repositorio.Entidades
{
    public enum enuCadastroIntegracaoAcao
    {
        Inserir = 0,
        Alterar = 1
    }
}
