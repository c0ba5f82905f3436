/*
 * Logs messages for a filaexecucaoscript entry, linked by idfilaexecucaoscript, with an int log
 * type and an insert date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filaexecucaoscript_log
    {
        [Key]
        public long id { get; set; }
        public long idfilaexecucaoscript { get; set; }
        public string mensagem { get; set; }
        public int tipolog { get; set; }
        public DateTime dtinc { get; set; }
    }
}
