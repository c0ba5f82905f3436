/*
 * Maps one log row of ediprogramacao_log, holding a file name, a status and a message for an EDI
 * schedule sequence.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("ediprogramacao_log")]
    public class EdiProgramacao_Log
    {
        /// <summary>
        /// The database assigns id on insert, so a new row's id is known only after saving.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public int sequenciaediprogramacao { get; set; }
        public string nomearquivo { get; set; }
        public int situacao { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }
    }
}
