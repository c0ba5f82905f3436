using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoraRisco_Configuracao
    {
        [Key]
        public int id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int idgerenciadorarisco { get; set; }
        public int importardadosauxiliares { get; set; }
    }
}
