/*
 * Holds one row keyed by an int sequencia, with a chaveacesso and download counters per grupo,
 * empresa and filial.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class manifestacaodestinatario
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public string chaveacesso { get; set; }
        /// <summary>
        /// unidade is the only nullable scope column here.
        /// </summary>
        public int? unidade { get; set; }
        public int efetuadordownloadxml { get; set; }
        public int qtdtentativadownloadxml { get; set; }
    }
}
