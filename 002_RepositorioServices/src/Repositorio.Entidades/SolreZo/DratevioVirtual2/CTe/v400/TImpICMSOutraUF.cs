namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TImpICMSOutraUF
    {
        public string CST { get; set; }
        public string pRedBCOutraUF { get; set; }
        public string vBCOutraUF { get; set; }
        public string pICMSOutraUF { get; set; }
        public string vICMSOutraUF { get; set; }
    }
}
