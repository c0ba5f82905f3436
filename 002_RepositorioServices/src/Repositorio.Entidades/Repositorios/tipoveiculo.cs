/*
 * Entity keyed by a long codigo, with an int tracao code and a nullable quantidadeeixos.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class tipoveiculo
    {
        [Key]
        public long codigo { get; set; }
        public int tracao { get; set; }
        public int? quantidadeeixos { get; set; }
    }
}
