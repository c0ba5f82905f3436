using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class marcaveiculo_modelo
    {
        [Key]
        public long codigo { get; set; }
        public string marcaveiculo { get; set; }
        public int descricao { get; set; }
    }
}
