/*
 * Stores one file of an export, keyed by a long id and linked by idexportacaoarquivo. The content
 * can be held inline in the conteudoarquivo byte array or referred to by the nullable
 * idarquivobinario, next to the int tipoarmazenamento.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo_arquivobinario
    {
        [Key]
        public long id { get; set; }
        public long idexportacaoarquivo { get; set; }
        public int situacao { get; set; }
        public int tipoarquivo { get; set; }
        public int tipoarmazenamento { get; set; }
        public long? idarquivobinario { get; set; }
        public byte[] conteudoarquivo { get; set; }
        public string nomearquivo { get; set; }
        public string extensao { get; set; }
        public int? tamanho { get; set; }
        public DateTime dtinc { get; set; }
    }
}
