using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class filaimportacaoxmlnfsemigrate
    {
        [Key]
        public long id { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        [NotMapped]
        public object filial { get; set; }
        public int situacao { get; set; }
        public static string enumSituacao { get; set; }
    }
}
