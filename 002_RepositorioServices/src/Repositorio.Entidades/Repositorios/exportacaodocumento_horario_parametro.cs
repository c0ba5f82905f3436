using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_horario_parametro
    {
        [Key]
        public string idexportacaodocumentohorario { get; set; }
        public string nomeparametro { get; set; }
        public string valorparametro { get; set; }
        public int? tipoparametro { get; set; }
        public int? tipodata { get; set; }
        public int? quantidadedias { get; set; }
        public string mascaradata { get; set; }
    }
}
