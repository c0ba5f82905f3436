/*
 * Link kind of an integration record: 1 Motorista, 2 Embarcador, 3 Transportadora.
 */
namespace Repositorio.Entidades
{
    public enum enumCadastroIntegracaoVinculo
    {
        Motorista = 1,
        Embarcador = 2,
        Transportadora = 3
    }
}
