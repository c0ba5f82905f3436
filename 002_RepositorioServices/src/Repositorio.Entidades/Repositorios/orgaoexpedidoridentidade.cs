/*
 * Lookup entity with a long id key and a descricao text.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class orgaoexpedidoridentidade
    {
        [Key]
        public long id { get; set; }
        public string descricao { get; set; }
    }
}
