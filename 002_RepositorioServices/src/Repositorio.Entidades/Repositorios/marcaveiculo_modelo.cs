/*
 * Keyed by marcaveiculo and codigo, so a codigo is unique only within its marcaveiculo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class marcaveiculo_modelo
    {
        /// <summary>
        /// Order puts marcaveiculo first even though codigo is declared first, so the key is
        /// (marcaveiculo, codigo).
        /// </summary>
        [Key, Column(Order = 1)]
        public string codigo { get; set; }
        [Key, Column(Order = 0)]
        public string marcaveiculo { get; set; }
        public string descricao { get; set; }
    }
}
