namespace Repositorio.Services.XML.CTe.v2_00
{
    public enum TipoChecagemMedicinaSeguranca
    {
        Admissional = 0,
        Periodico = 1,
        Demissional = 2,
        MudancaRisco = 3
    }
}
