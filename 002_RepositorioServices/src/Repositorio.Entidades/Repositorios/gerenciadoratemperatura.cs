/*
 * Holds a descricao string for each long id.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoratemperatura
    {
        [Key]
        public long id { get; set; }
        public string descricao { get; set; }
    }
}
