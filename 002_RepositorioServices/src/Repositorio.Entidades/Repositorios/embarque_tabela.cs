/*
 * Lists tables keyed by their name, each with an active flag, an execution order and the last
 * audit sequence number.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class embarque_tabela
    {
        public bool ativo { get; set; }
        public int ordemexecucao { get; set; }
        [Key]
        public string tabela { get; set; }
        public long ultimasequenciaauditoria { get; set; }
    }
}
