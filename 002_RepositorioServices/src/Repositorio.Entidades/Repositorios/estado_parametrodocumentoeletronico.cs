using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class estado_parametrodocumentoeletronico
    {
        [Key]
        public string pais { get; set; }
        public string sigla { get; set; }
        public int tipodocumento { get; set; }
        public int servicodocumentoeletronico { get; set; }
        public string versaolayout { get; set; }
        public string urlwebservicedocumentoeletronicoproducao { get; set; }
        public string urlwebservicedocumentoeletronicohomologacao { get; set; }
    }
}
