/*
 * Holds an ativoinativo status for each long codigo.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class grupo
    {
        [Key]
        public long codigo { get; set; }
        public int ativoinativo { get; set; }
    }
}
