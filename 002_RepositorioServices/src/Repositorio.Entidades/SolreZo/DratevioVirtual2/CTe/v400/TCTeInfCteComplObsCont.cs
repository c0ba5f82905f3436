namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteComplObsCont
    {
        public string xCampo { get; set; }
        public string xTexto { get; set; }
    }
}
