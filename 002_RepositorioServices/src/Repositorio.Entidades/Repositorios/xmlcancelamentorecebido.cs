/*
 * Holds XML text keyed by chaveacesso alone, so a second row with the same key collides. dtinc is
 * stored alongside.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class xmlcancelamentorecebido
    {
        [Key]
        public string chaveacesso { get; set; }
        public string conteudoxml { get; set; }
        public DateTime dtinc { get; set; }
    }
}
