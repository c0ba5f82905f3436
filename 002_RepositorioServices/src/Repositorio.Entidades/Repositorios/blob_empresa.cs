/*
 * Stores a file's bytes per group and code, keyed in the order grupo, codigo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class blob_empresa
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public long codigo { get; set; }
        public byte[] arquivo { get; set; }
    }
}
