/*
 * Digital file type; Nenhum is 0, which matches the type's default value.
 */
namespace Repositorio.Entidades
{
    public enum enuTipoArquivoDigital
    {
        Nenhum = 0
    }
}
