/*
 * Each row sets up the deletion of old rows from one table. It names the table and the date column
 * to filter on, a number of days to keep, a record count and a start and end time. It also carries
 * a flag for each weekday and three maintenance options.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Agendamentos de exclusão de registros antigos de uma tabela (CleanService).
    /// </summary>
    public class agendamentodelecaoregistro
    {
        [Key]
        public int sequencia { get; set; }
        /// <summary>
        /// ativoinativo is an int flag rather than a bool, like every other flag in this class.
        /// </summary>
        public int ativoinativo { get; set; }
        public string nometabela { get; set; }
        public string campodatafiltro { get; set; }
        /// <summary>
        /// qtddiapermanece and qtddelecaoregistro are non-nullable ints, so they read as 0 when not
        /// set.
        /// </summary>
        public int qtddiapermanece { get; set; }
        public int qtddelecaoregistro { get; set; }
        /// <summary>
        /// The start and end times are full DateTime values with no nullable option, so every row
        /// carries both.
        /// </summary>
        public DateTime hrexecucaoinicial { get; set; }
        public DateTime hrexecucaofinal { get; set; }
        /// <summary>
        /// There are seven separate weekday flags, one per day from Sunday to Saturday, and each is
        /// stored as a number.
        /// </summary>
        public int executardomingo { get; set; }
        public int executarsegunda { get; set; }
        public int executarterca { get; set; }
        public int executarquarta { get; set; }
        public int executarquinta { get; set; }
        public int executarsexta { get; set; }
        public int executarsabado { get; set; }
        /// <summary>
        /// VACUUM ANALYZE, VACUUM FULL and REINDEX each have their own int flag, so any combination
        /// of them can be stored.
        /// </summary>
        public int executarvacuumanalyze { get; set; }
        public int executarvacuumfull { get; set; }
        public int executarreindex { get; set; }
    }
}
