/*
 * Logs EDI runs, keyed by grupo, empresa, sequencia and sequenciaprogramacao. It keeps separate
 * int states for the file, e-mail and FTP steps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ediautomatico_log
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int sequencia { get; set; }
        [Key, Column(Order = 3)]
        public int sequenciaprogramacao { get; set; }
        /// <summary>
        /// sequencialog is not part of the key, so only one row fits each four-part key.
        /// </summary>
        public int sequencialog { get; set; }
        public DateTime dtprogramacao { get; set; }
        public int situacaoarquivo { get; set; }
        public int situacaoemail { get; set; }
        public int situacaoftp { get; set; }
        public string nomearquivo { get; set; }
    }
}
