namespace Repositorio.Entidades
{
    public enum enumCadastroIntegracaoVinculo
    {
        Motorista = 0,
        Embarcador = 1,
        Transportadora = 2
    }
}
