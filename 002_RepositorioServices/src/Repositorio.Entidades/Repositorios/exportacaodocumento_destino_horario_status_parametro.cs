/*
 * Stores name and value pairs for one status row, keyed by idexportdocdesthorstat then nome, so
 * each name appears once per status.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_destino_horario_status_parametro
    {
        [Key, Column(Order = 0)]
        public long idexportdocdesthorstat { get; set; }
        [Key, Column(Order = 1)]
        public string nome { get; set; }
        public string valor { get; set; }
    }
}
