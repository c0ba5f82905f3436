/*
 * Holds one row keyed by id that names a document from grupo through numero, plus an int operacao
 * code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class processarconhecimento
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        /// <summary>
        /// numero is an int here, so values above int.MaxValue do not fit.
        /// </summary>
        public int numero { get; set; }
        public int operacao { get; set; }
    }
}
