/*
 * Links a sequencia row to one document identified by the columns from grupo to numero. Because
 * sequencia alone is the key, each sequencia maps to at most one such document.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_coleta
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int numero { get; set; }
    }
}
