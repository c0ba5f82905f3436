/*
 * Lookup entity pairing an int codigo key with a descricao.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class tipodocumento
    {
        [Key]
        public int codigo { get; set; }
        public string descricao { get; set; }
    }
}
