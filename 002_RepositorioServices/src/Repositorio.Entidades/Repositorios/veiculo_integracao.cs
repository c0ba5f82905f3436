/*
 * Holds one int integrado flag per plate, keyed by placa alone.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class veiculo_integracao
    {
        [Key]
        public string placa { get; set; }
        public int integrado { get; set; }
    }
}
