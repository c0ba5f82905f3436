/*
 * Lists the records of an EDI layout, keyed by editipo's grupo, empresa and codigo plus sequencia,
 * with codigoregistro as the record's code text.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class editipo_registro
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int codigo { get; set; }
        [Key, Column(Order = 3)]
        public int sequencia { get; set; }
        public string codigoregistro { get; set; }
    }
}
