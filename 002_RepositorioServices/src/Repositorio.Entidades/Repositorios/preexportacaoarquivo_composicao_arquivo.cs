/*
 * Holds a named file's bytes, extension and size for one item, linked through
 * idpreexportacaoarquivocomp.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class preexportacaoarquivo_composicao_arquivo
    {
        [Key]
        public long id { get; set; }
        public long idpreexportacaoarquivocomp { get; set; }
        public string nomearquivo { get; set; }
        public byte[] conteudoarquivo { get; set; }
        public string extensao { get; set; }
        /// <summary>
        /// tamanho is an int, so it cannot record a size above int.MaxValue bytes.
        /// </summary>
        public int tamanho { get; set; }
        public DateTime dtinc { get; set; }
    }
}
