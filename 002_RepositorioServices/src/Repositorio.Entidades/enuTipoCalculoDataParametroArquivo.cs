/*
 * Date calculation mode for file parameters; DataAtualSoma is 0, the default value.
 */
namespace Repositorio.Entidades
{
    public enum enuTipoCalculoDataParametroArquivo
    {
        DataAtualSoma = 0
    }
}
