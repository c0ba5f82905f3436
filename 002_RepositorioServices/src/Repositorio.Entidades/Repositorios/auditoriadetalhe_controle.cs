/*
 * Holds one control row per audited table: the last sequence number, the modified and active
 * flags, and the table's schema.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class auditoriadetalhe_controle
    {
        /// <summary>
        /// The key is the table name alone, so schematabela cannot tell apart tables of the same
        /// name in two schemas.
        /// </summary>
        [Key]
        public string tabela { get; set; }
        public long ultimasequencia { get; set; }
        public bool modificado { get; set; }
        public bool ativo { get; set; }
        public string schematabela { get; set; }
    }
}
