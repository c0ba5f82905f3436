namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfDocInfNFe
    {
        public string chave { get; set; }
        public string Items { get; set; }
    }
}
