/*
 * A city lookup keyed by country, state and name, giving an optional IBGE code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class cidade_parametro
    {
        [Key, Column(Order = 0)]
        public string pais { get; set; }
        [Key, Column(Order = 1)]
        public string uf { get; set; }
        [Key, Column(Order = 2)]
        public string nome { get; set; }
        /// <summary>
        /// codigoibge is nullable, so a city may be stored without a code.
        /// </summary>
        public int? codigoibge { get; set; }
    }
}
