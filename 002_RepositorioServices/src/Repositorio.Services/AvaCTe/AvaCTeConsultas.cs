/*
 * Declares the type with no members, so its instances carry no state.
 */
namespace Repositorio.Services.AvaCTe
{
    public class AvaCTeConsultas
    {
    }
}
