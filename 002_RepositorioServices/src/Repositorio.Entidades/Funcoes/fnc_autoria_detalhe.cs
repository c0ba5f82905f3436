/*
 * Carries a single value: the next sequence number, as a long.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_autoria_detalhe
    {
        public long proximasequencia { get; set; }
    }
}
