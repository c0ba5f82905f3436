/*
 * Declares no members, so an instance holds no data at all.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressao
    {
    }
}
