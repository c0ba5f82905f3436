/*
 * Holds one attachment row: a file's raw bytes under a sequencia and nomearquivo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class logemailenviado_anexo
    {
        /// <summary>
        /// Composite key (sequencia, nomearquivo): one sequencia can hold several files, but each
        /// nomearquivo only once.
        /// </summary>
        [Key, Column(Order = 0)]
        public long sequencia { get; set; }
        [Key, Column(Order = 1)]
        public string nomearquivo { get; set; }
        public byte[] conteudoarquivo { get; set; }
    }
}
