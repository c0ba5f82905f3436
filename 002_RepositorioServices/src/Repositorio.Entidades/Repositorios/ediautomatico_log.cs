using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ediautomatico_log
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [NotMapped]
        public object sequencia { get; set; }
        [NotMapped]
        public object sequenciaprogramacao { get; set; }
        public int situacaoarquivo { get; set; }
        [NotMapped]
        public object sequencialog { get; set; }
        public int situacaoemail { get; set; }
        public int situacaoftp { get; set; }
        public string nomearquivo { get; set; }
    }
}
