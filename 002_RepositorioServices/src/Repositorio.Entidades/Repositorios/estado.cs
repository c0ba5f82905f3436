/*
 * Maps a state keyed by pais then sigla, with an optional IBGE code; the Column Order values, not
 * the declaration order, set this key order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class estado
    {
        [Key, Column(Order = 1)]
        public string sigla { get; set; }
        public int? codigoibge { get; set; }
        [Key, Column(Order = 0)]
        public string pais { get; set; }
    }
}
