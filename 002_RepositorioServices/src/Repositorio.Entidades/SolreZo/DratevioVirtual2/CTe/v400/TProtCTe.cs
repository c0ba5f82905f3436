namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TProtCTe
    {
        public string infProt { get; set; }
        public string versao { get; set; }
    }
}
