/*
 * Links a registry code to a group and company with a link type; the four-part key grupo, empresa,
 * cnpjcpfcodigo, vinculo lets one code have several link types per company.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class cadastro_vinculo
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public string cnpjcpfcodigo { get; set; }
        [Key, Column(Order = 3)]
        public int vinculo { get; set; }
        public int funcionario { get; set; }
    }
}
