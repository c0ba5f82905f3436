namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfModal
    {
        public string versaoModal { get; set; }
        public System.Xml.XmlElement Any { get; set; }
    }
}
