/*
 * Maps a named string parameter of an export, keyed by a long id and linked by
 * idexportacaoarquivo.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo_parametro
    {
        [Key]
        public long id { get; set; }
        public string nome { get; set; }
        public string valor { get; set; }
        public long idexportacaoarquivo { get; set; }
        /// <summary>
        /// NotMapped keeps tipo out of the table, so a loaded row holds its default value.
        /// </summary>
        [NotMapped]
        public Repositorio.Util.TipoParametro tipo { get; set; }
        public DateTime dtinc { get; set; }
    }
}
