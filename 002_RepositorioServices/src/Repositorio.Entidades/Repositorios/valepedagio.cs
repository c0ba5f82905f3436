/*
 * Maps a table row keyed by six int columns, from grupo through sequencia. The Key attributes with
 * Column(Order) fix the composite key order, so a row is unique only on all six values together.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class valepedagio
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        [Key, Column(Order = 4)]
        public int diferenciadorsequencia { get; set; }
        [Key, Column(Order = 5)]
        public int sequencia { get; set; }
        public long usuarioemissor { get; set; }
        public int vinculadopef { get; set; }
        public int situacaointerno { get; set; }
    }
}
