using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_manifesto
    {
        [Key]
        public int sequencia { get; set; }
        public int numero { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        [NotMapped]
        public object filial { get; set; }
        [NotMapped]
        public object unidade { get; set; }
        [NotMapped]
        public object diferenciadornumero { get; set; }
        [NotMapped]
        public object serie { get; set; }
    }
}
