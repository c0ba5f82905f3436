namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TRetConsSitCTeProcEventoCTe
    {
        public string Any { get; set; }
        public string Any2 { get; set; }
    }
}
