namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteDest
    {
        public int Item { get; set; }
        public string ItemElementName { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string fone { get; set; }
        public string ISUF { get; set; }
        public Repositorio.Util.Helpers.TEndereco enderDest { get; set; }
        public string email { get; set; }
    }
}
