namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImp
    {
        public object Item { get; set; }
    }
}
