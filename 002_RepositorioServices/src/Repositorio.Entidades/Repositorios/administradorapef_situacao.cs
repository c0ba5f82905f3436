using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class administradorapef_situacao
    {
        [Key]
        public int codigo { get; set; }
        public int tipo { get; set; }
        public string codigosituacao { get; set; }
        public string versao { get; set; }
        public long codigosituacaointerna { get; set; }
    }
}
