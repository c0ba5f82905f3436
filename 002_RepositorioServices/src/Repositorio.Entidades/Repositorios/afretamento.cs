/*
 * Maps a chartering record keyed by six columns, holding the issuing user and an optional user
 * code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class afretamento
    {
        /// <summary>
        /// Composite key in the order grupo, empresa, filial, unidade, diferenciadornumero, numero;
        /// Find takes its values in that order.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        [Key, Column(Order = 4)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 5)]
        public int numero { get; set; }
        /// <summary>
        /// usuarioemissor is a long while codigousuario is a nullable int, so moving a value
        /// between the two needs a conversion.
        /// </summary>
        public long usuarioemissor { get; set; }
        public int? codigousuario { get; set; }
    }
}
