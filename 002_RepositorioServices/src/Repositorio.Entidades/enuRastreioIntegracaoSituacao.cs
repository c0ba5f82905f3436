/*
 * Tracking integration situations with stored codes: 2 is Finalizado and 3 is ErroTransmissao.
 */
namespace Repositorio.Entidades
{
    public enum enuRastreioIntegracaoSituacao
    {
        Finalizado = 2,
        ErroTransmissao = 3
    }
}
