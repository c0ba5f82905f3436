/*
 * Lookup entity pairing a string codigo key with a descricao.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class marcaveiculo
    {
        [Key]
        public string codigo { get; set; }
        public string descricao { get; set; }
    }
}
