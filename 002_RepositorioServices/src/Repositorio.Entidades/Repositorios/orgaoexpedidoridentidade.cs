using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class orgaoexpedidoridentidade
    {
        [Key]
        public string descricao { get; set; }
    }
}
