using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class filial
    {
        [Key]
        public int codigo { get; set; }
        public string cnpj { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        public int ativoinativo { get; set; }
        public static string enumAtivoInativo { get; set; }
        public string pais { get; set; }
        public string uf { get; set; }
        public int matriz { get; set; }
    }
}
