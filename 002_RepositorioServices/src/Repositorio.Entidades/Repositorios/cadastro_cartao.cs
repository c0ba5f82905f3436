/*
 * A card tied to a registry code, with administrator, default, active and usage values, keyed by
 * the card number.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class cadastro_cartao
    {
        [Key]
        public long numero { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public int administradora { get; set; }
        public int padrao { get; set; }
        public int ativoinativo { get; set; }
        public int utilizacao { get; set; }
    }
}
