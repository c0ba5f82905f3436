using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class embarque_tabela
    {
        [Key]
        public bool ativo { get; set; }
        public int ordemexecucao { get; set; }
        public string tabela { get; set; }
        public long ultimasequenciaauditoria { get; set; }
    }
}
