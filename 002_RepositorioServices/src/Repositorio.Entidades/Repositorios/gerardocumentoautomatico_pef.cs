/*
 * Keeps a tentativatransmitir counter for each long sequenciapef, keyed by grupo, empresa and
 * sequenciapef in that order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_pef
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long sequenciapef { get; set; }
        /// <summary>
        /// The counter is a plain int with no bound set in this class.
        /// </summary>
        public int tentativatransmitir { get; set; }
    }
}
