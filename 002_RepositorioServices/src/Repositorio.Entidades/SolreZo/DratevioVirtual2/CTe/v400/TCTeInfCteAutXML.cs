namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteAutXML
    {
        public string ItemElementName { get; set; }
        public string Item { get; set; }
    }
}
