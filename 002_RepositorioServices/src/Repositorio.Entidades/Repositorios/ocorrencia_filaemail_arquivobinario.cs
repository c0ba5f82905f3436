/*
 * Link row joining an idocorrencia_filaemail to an idarquivobinario. The pair is the whole key, so
 * each link can appear only once.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ocorrencia_filaemail_arquivobinario
    {
        [Key, Column(Order = 0)]
        public long idocorrencia_filaemail { get; set; }
        [Key, Column(Order = 1)]
        public long idarquivobinario { get; set; }
    }
}
