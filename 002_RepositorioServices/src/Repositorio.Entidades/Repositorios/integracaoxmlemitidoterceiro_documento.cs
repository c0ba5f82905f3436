/*
 * One row per int id with tipodocumento, a location from grupo to unidade, and usuarioemissor.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoxmlemitidoterceiro_documento
    {
        [Key]
        public int id { get; set; }
        public int tipodocumento { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int usuarioemissor { get; set; }
    }
}
