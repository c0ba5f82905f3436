/*
 * Entity row keyed by the single string envio, with retorno, operacao and the dtinc timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class apidocumento_retorno
    {
        [Key]
        public string envio { get; set; }
        public string retorno { get; set; }
        public string operacao { get; set; }
        public DateTime dtinc { get; set; }
    }
}
