/*
 * Holds one row with chaveacessocte, two int flags and its timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmlintegracaovblog
    {
        /// <summary>
        /// The database generates id on insert, so a new instance keeps id 0 until saved. dtalt
        /// stays null until set.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public string chaveacessocte { get; set; }
        public int downloadxmlnfe { get; set; }
        public int enviarctesubcontratacao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }
    }
}
