using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class rastreadora_veiculo
    {
        [Key]
        public long idrastcfg { get; set; }
        public long idrastcta { get; set; }
        public long numeroantena { get; set; }
        public string codigointegracao { get; set; }
    }
}
