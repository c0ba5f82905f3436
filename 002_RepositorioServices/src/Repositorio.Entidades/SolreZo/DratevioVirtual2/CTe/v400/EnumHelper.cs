namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public enum EnumHelper
    {
        EnumValueOf = 0
    }
}
