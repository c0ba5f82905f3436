namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMSSN
    {
        public string indSN { get; set; }
    }
}
