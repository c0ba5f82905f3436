/*
 * Tracks the copying of one stored file between two storage configurations, holding the origin and
 * destination ids, the file ids, the status, the result message and a delete flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class armazenamentosincronizacao
    {
        [Key]
        public long id { get; set; }
        /// <summary>
        /// situacao is a plain int, so compare it with (int)Situacao.Pendente, because the nested
        /// enum is not the property's type.
        /// </summary>
        public int situacao { get; set; }
        public long? idarquivobinario { get; set; }
        public long? idarquivodigital { get; set; }
        public string mensagemretorno { get; set; }
        public DateTime dtprocessamento { get; set; }
        public int excluirarquivo { get; set; }
        public long idconfiguracaoarmazenamentoorigem { get; set; }
        public long idconfiguracaoarmazenamentodestino { get; set; }
        public int idtipoarquivobinario { get; set; }

        /// <summary>
        /// The only named status is Pendente, which has the value 1.
        /// </summary>
        public enum Situacao
        {
            Pendente = 1
        }
    }
}
