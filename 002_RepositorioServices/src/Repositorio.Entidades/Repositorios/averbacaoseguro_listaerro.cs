using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class averbacaoseguro_listaerro
    {
        [Key]
        public int servicoreprocessarerro { get; set; }
        public string codigoerroadministradora { get; set; }
    }
}
