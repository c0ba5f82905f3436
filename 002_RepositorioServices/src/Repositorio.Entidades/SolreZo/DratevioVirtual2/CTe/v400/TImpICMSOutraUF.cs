namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// ICMS devido à UF de origem da prestação diferente da UF do emitente.
    /// </summary>
    public class TImpICMSOutraUF
    {
        public TImpICMSOutraUFCST CST { get; set; }
        public string pRedBCOutraUF { get; set; }
        public string vBCOutraUF { get; set; }
        public string pICMSOutraUF { get; set; }
        public string vICMSOutraUF { get; set; }
    }
}
