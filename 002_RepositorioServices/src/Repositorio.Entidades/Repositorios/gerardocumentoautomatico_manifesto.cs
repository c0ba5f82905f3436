/*
 * Links a sequencia to documents identified by the columns from grupo to numero. All eight columns
 * form the key, so one sequencia can list many documents but each document only once.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_manifesto
    {
        /// <summary>
        /// The Order values 0 to 7 fix the key part order, so changing one value changes the key's
        /// part order.
        /// </summary>
        [Key, Column(Order = 0)]
        public int sequencia { get; set; }
        [Key, Column(Order = 1)]
        public int grupo { get; set; }
        [Key, Column(Order = 2)]
        public int empresa { get; set; }
        [Key, Column(Order = 3)]
        public int filial { get; set; }
        [Key, Column(Order = 4)]
        public int unidade { get; set; }
        [Key, Column(Order = 5)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 6)]
        public int serie { get; set; }
        [Key, Column(Order = 7)]
        public int numero { get; set; }
    }
}
