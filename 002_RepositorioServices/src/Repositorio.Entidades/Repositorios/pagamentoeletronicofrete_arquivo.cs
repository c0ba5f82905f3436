/*
 * Holds one stored file exchange, keyed by the parent's grupo, empresa and sequencia plus
 * sequenciaarquivo.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete_arquivo
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long sequencia { get; set; }
        /// <summary>
        /// sequenciaarquivo numbers files within one parent, e.g. keys (1, 1, 10, 1) and (1, 1, 10,
        /// 2) for two files of sequencia 10.
        /// </summary>
        [Key, Column(Order = 3)]
        public long sequenciaarquivo { get; set; }
        public int operacao { get; set; }
        /// <summary>
        /// arquivoenvio and arquivoretorno hold text, not bytes.
        /// </summary>
        public string arquivoenvio { get; set; }
        public string arquivoretorno { get; set; }
        public int tipoarquivo { get; set; }
        public DateTime dtinc { get; set; }
    }
}
