/*
 * Holds settings for one filial, keyed by grupo, empresa, filial in that order: two string
 * columns, ultimonsucte and ultimonsu, plus a date and a message column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class filial_configuracao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        public string ultimonsucte { get; set; }
        public string ultimonsu { get; set; }
        /// <summary>
        /// This date is nullable, so a row can exist before any date is recorded.
        /// </summary>
        public DateTime? dtultimaconsultanfedfe4 { get; set; }
        public string mensagemretornonfedfe4 { get; set; }
    }
}
