/*
 * Holds named parameters of a schedule time, keyed by idexportacaodocumentohorario then
 * nomeparametro, so each name is unique per schedule, with value, type, date kind, day count and
 * mask fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_horario_parametro
    {
        [Key, Column(Order = 0)]
        public long idexportacaodocumentohorario { get; set; }
        [Key, Column(Order = 1)]
        public string nomeparametro { get; set; }
        public string valorparametro { get; set; }
        public int? tipoparametro { get; set; }
        public int? tipodata { get; set; }
        public int? quantidadedias { get; set; }
        public string mascaradata { get; set; }
    }
}
