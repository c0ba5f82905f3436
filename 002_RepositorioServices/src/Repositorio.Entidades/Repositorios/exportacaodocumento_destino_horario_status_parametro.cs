using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_destino_horario_status_parametro
    {
        [Key]
        public string idexportdocdesthorstat { get; set; }
        public string nome { get; set; }
        public string valor { get; set; }
    }
}
