/*
 * Incluir is a static settable short, shared by the whole process and 0 until assigned.
 */
namespace Repositorio.Entidades.Helpers.Enums
{
    public class eOperacao
    {
        public static short Incluir { get; set; }
    }
}
