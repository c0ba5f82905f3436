using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class editipo_registro_campo
    {
        [Key]
        public string sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int codigo { get; set; }
        public int identificadorregistro { get; set; }
        public int tipocamposql { get; set; }
        [NotMapped]
        public object numerocampo { get; set; }
        public int? posicaofinal { get; set; }
        public int? posicaoinicial { get; set; }
        [NotMapped]
        public object descricao { get; set; }
        public string mascara { get; set; }
        public int formatardecimal { get; set; }
        public int? precisaodecimal { get; set; }
        public int obrigatorio { get; set; }
    }
}
