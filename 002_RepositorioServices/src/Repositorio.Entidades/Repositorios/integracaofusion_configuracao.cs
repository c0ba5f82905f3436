/*
 * Holds the web service URL, user and password strings for each grupo and empresa, keyed by grupo
 * then empresa.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaofusion_configuracao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public string urlwebservice { get; set; }
        public string usuariowebservice { get; set; }
        public string senhawebservice { get; set; }
    }
}
