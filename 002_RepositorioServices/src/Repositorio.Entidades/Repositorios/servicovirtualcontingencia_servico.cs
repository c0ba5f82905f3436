using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class servicovirtualcontingencia_servico
    {
        [Key]
        public string codigo { get; set; }
        public int tipodocumento { get; set; }
        public int servicodocumentoeletronico { get; set; }
        public string versaolayout { get; set; }
        public string urlwebservicedocumentoeletronicoproducao { get; set; }
        public string urlwebservicedocumentoeletronicohomologacao { get; set; }
    }
}
