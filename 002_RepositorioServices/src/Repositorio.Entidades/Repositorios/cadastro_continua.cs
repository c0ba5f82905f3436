/*
 * Extra driver licence data per registry code; the expiry date is a string, so nothing here parses
 * or checks it as a date.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class cadastro_continua
    {
        [Key]
        public string cnpjcpfcodigo { get; set; }
        public string numeroregistrocarteirahabilitacao { get; set; }
        public string categoriacarteirahabilitacao { get; set; }
        public string dtvencimentocarteirahabilitacao { get; set; }
    }
}
