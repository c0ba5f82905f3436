/*
 * Stores one chavecomunicacaonfse string per filial, identified by the three-part key grupo,
 * empresa, filial in that order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class filial_parametro
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        public string chavecomunicacaonfse { get; set; }
    }
}
