/*
 * Logs a return for the row referenced by idintegsilv, with acao, fl_proc_id, situacao, the raw
 * retornows text and an import message; the database assigns id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaocyvelor_retorno
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public long idintegsilv { get; set; }
        public string acao { get; set; }
        public long fl_proc_id { get; set; }
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
        public string retornows { get; set; }
        public string mensagemimportacao { get; set; }
    }
}
