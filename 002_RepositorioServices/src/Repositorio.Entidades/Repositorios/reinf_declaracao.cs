using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class reinf_declaracao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public long idreinfdeclaracao { get; set; }
        public long usuarioinclusao { get; set; }
        [NotMapped]
        public int Grupo { get; set; }
        [NotMapped]
        public int Empresa { get; set; }
    }
}
