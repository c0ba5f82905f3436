/*
 * Entity keyed by an int id, with nome, an int tipolicenca code, an int ativo flag and dtinc.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class produtodistribuicao
    {
        [Key]
        public int id { get; set; }
        public string nome { get; set; }
        public int tipolicenca { get; set; }
        /// <summary>
        /// ativo is an int, not a bool.
        /// </summary>
        public int ativo { get; set; }
        public DateTime dtinc { get; set; }
    }
}
