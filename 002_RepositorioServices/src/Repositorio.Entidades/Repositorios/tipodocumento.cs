using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class tipodocumento
    {
        [Key]
        public string descricao { get; set; }
    }
}
