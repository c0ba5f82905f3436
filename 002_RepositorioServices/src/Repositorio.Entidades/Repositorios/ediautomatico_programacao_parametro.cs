using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class ediautomatico_programacao_parametro
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string sequenciaprogramacao { get; set; }
        public string nomeparametro { get; set; }
        public int? tipo { get; set; }
        public string valorparametro { get; set; }
        public int tipodata { get; set; }
        public double quantidadedias { get; set; }
        public string mascaradata { get; set; }
    }
}
