/*
 * Kinds of occupational check, numbered explicitly from 1 to 4.
 */
namespace Repositorio.Services.XML.CTe.v2_00
{
    public enum TipoChecagemMedicinaSeguranca
    {
        Admissional = 1,
        Periodico = 2,
        Demissional = 3,
        MudancaRisco = 4
    }
}
