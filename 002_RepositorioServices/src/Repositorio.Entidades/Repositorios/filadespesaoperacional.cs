/*
 * Queues a despesaoperacional by its id, which is the key, so each one appears at most once, with
 * a user code.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filadespesaoperacional
    {
        [Key]
        public long iddespesaoperacional { get; set; }
        public int usuariocodigo { get; set; }
    }
}
