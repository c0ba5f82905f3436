/*
 * Composite-keyed row with an int ativoinativo flag, an optional dtinativo and a stored emailquery
 * string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Configuração do e-mail de cada ocorrência.
    /// </summary>
    public class ocorrencia_emailconfiguracao
    {
        /// <summary>
        /// Four-column key: one row per grupo, empresa, ocorrencia and tipodocumentoorigem.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int ocorrencia { get; set; }
        [Key, Column(Order = 3)]
        public int tipodocumentoorigem { get; set; }
        public int ativoinativo { get; set; }
        /// <summary>
        /// dtinativo may stay null. ativoinativo is a required int.
        /// </summary>
        public DateTime? dtinativo { get; set; }
        /// <summary>
        /// emailquery is stored as plain text, and nothing here checks its content.
        /// </summary>
        public string emailquery { get; set; }
    }
}
