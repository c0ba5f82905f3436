/*
 * Stores a production URL and a homologation web service URL for each code and operation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class administradorapef_urlwebservice
    {
        /// <summary>
        /// Two-part key, in the order codigo then operacao.
        /// </summary>
        [Key, Column(Order = 0)]
        public long codigo { get; set; }
        [Key, Column(Order = 1)]
        public int operacao { get; set; }
        public string urlwebserviceproducao { get; set; }
        public string urlwebservicehomologacao { get; set; }
    }
}
