/*
 * Maps gerenciadorarisco_configuracao rows, holding the risk manager id, an int import flag and a
 * login for a group and company.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("gerenciadorarisco_configuracao")]
    public class GerenciadoraRisco_Configuracao
    {
        /// <summary>
        /// The key is id alone, and grupo and empresa are plain columns, so the model itself sets
        /// no limit on rows per company.
        /// </summary>
        [Key]
        public int id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int idgerenciadorarisco { get; set; }
        public int importardadosauxiliares { get; set; }
        public long usuariogerenciadorarisco { get; set; }
        public string senhagerenciadorarisco { get; set; }
    }
}
