/*
 * Empty type with no properties, so it carries nothing by itself.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_busca_faturas_documentos
    {
    }
}
