/*
 * Maps a shipment row keyed by the int sequencia, with an int situacaoxml state.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class embarque_shipment
    {
        [Key]
        public int sequencia { get; set; }
        public int situacaoxml { get; set; }
    }
}
