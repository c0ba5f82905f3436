/*
 * Maps a row keyed by a long id whose only other data is the chaveacesso string.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class desacordoprestacaoservico
    {
        [Key]
        public long id { get; set; }
        public string chaveacesso { get; set; }
    }
}
