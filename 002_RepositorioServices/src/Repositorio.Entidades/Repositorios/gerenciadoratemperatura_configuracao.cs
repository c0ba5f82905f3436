/*
 * Holds a token string for each long id.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoratemperatura_configuracao
    {
        [Key]
        public long id { get; set; }
        public string token { get; set; }
    }
}
