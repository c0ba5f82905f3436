/*
 * Lookup entity keyed by a string codigo, with nome and a nullable long codigobancocentral.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pais
    {
        [Key]
        public string codigo { get; set; }
        public long? codigobancocentral { get; set; }
        public string nome { get; set; }
    }
}
