/*
 * Entity keyed only by codigoerroadministradora, so each code has one row with one
 * servicoreprocessarerro value.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class averbacaoseguro_listaerro
    {
        public int servicoreprocessarerro { get; set; }
        [Key]
        public string codigoerroadministradora { get; set; }
    }
}
