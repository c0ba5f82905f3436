using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class despesaoperacional
    {
        [Key]
        public long id { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        [NotMapped]
        public object filialdocumento { get; set; }
        [NotMapped]
        public object unidadedocumento { get; set; }
    }
}
