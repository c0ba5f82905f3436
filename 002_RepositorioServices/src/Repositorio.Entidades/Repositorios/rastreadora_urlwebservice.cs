/*
 * Entity holding one urlproducao per idrastreadora, which is the key.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class rastreadora_urlwebservice
    {
        [Key]
        public int idrastreadora { get; set; }
        public string urlproducao { get; set; }
    }
}
