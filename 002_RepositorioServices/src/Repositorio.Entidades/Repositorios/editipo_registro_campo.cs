/*
 * Describes each field of an EDI layout record, keyed by the four editipo_registro key parts plus
 * numerocampo. It holds a description, an SQL type code, start and end positions, a mask, decimal
 * formatting and a required flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class editipo_registro_campo
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int codigo { get; set; }
        [Key, Column(Order = 3)]
        public int sequencia { get; set; }
        [Key, Column(Order = 4)]
        public int numerocampo { get; set; }
        public string descricao { get; set; }
        public int identificadorregistro { get; set; }
        public int tipocamposql { get; set; }
        /// <summary>
        /// Start and end positions are nullable, so a field may have no fixed offsets.
        /// </summary>
        public int? posicaoinicial { get; set; }
        public int? posicaofinal { get; set; }
        public string mascara { get; set; }
        public int formatardecimal { get; set; }
        public int? precisaodecimal { get; set; }
        public int obrigatorio { get; set; }
    }
}
