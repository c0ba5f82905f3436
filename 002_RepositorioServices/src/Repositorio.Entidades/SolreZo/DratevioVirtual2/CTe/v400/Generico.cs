namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class Generico
    {
        public string nome { get; set; }
        public string valor { get; set; }
        public decimal? valornumerico { get; set; }
        public decimal? valordatahora { get; set; }
    }
}
