/*
 * Event type with one member; Avaliacao is 0, which is also what unset values read as.
 */
namespace Repositorio.Services.BrabeVio
{
    public enum enuTipoEventoAverbacaoSeguro
    {
        Avaliacao = 0
    }
}
