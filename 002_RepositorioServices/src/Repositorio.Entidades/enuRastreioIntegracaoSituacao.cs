namespace Repositorio.Entidades
{
    public enum enuRastreioIntegracaoSituacao
    {
        ErroTransmissao = 0,
        Finalizado = 1
    }
}
