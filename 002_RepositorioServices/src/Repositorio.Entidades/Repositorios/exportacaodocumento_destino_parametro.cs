/*
 * Holds a named parameter of a destination, keyed by a long id and linked by
 * idexportacaodocumentodestino, with an optional type, date kind, day count and date mask.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_destino_parametro
    {
        [Key]
        public long id { get; set; }
        public long idexportacaodocumentodestino { get; set; }
        public string nomeparametro { get; set; }
        public string valorparametro { get; set; }
        public int? tipoparametro { get; set; }
        public int? tipodata { get; set; }
        public int? quantidadedias { get; set; }
        public string mascaradata { get; set; }
        /// <summary>
        /// NotMapped keeps this out of the table, so it reads as its default after loading.
        /// </summary>
        [NotMapped]
        public Repositorio.Util.TipoParametro tipoparametroenvio { get; set; }
    }
}
