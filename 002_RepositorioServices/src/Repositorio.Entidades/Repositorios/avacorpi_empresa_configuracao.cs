/*
 * Stores one access token per group and company, keyed in the order grupo, empresa.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class avacorpi_empresa_configuracao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public string tokenacessoupdocs { get; set; }
    }
}
