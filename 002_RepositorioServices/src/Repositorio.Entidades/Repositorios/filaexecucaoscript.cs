/*
 * Queues SQL commands, keyed by a long id. Each holds a state, a processing date, a thread
 * identifier, a process id and order, a block-next flag, the attempts made and allowed, and the
 * last run date and duration.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filaexecucaoscript
    {
        [Key]
        public long id { get; set; }
        public int situacao { get; set; }
        public DateTime dtprocessar { get; set; }
        public string identificadorthread { get; set; }
        public long idprocesso { get; set; }
        public int ordemexecucao { get; set; }
        public int bloquearproximo { get; set; }
        public string sqlcommand { get; set; }
        public int tentativasrealizadas { get; set; }
        public int quantidadetentativas { get; set; }
        public TimeSpan tempoexecucao { get; set; }
        public DateTime dtexecucao { get; set; }
    }
}
