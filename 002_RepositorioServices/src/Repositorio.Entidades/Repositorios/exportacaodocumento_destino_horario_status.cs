/*
 * Records a destination run at a scheduled time, keyed by a long id and linked by
 * idexportacaodocumentodestino and idexportacaodocumentohorario. It holds the produced export
 * file, report and upload ids, an EDI lot reference, a regeneration request and its time, the file
 * state, a viewed flag and an error message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento_destino_horario_status
    {
        public long? idexportacaoarquivo { get; set; }
        public string nomearquivo { get; set; }
        public long idrelatorio { get; set; }
        public long idrelatorioupload { get; set; }
        public string urllatromi { get; set; }
        public int? grupoloteexportacaoedi { get; set; }
        public int? empresaloteexportacaoedi { get; set; }
        public long? idloteexportacaoedi { get; set; }
        public int regerar { get; set; }
        public DateTime dthoraexecucaoregeracao { get; set; }
        public DateTime dtalt { get; set; }
        public int situacaoarquivo { get; set; }
        public int visualizado { get; set; }
        public string mensagemerro { get; set; }
        [Key]
        public long id { get; set; }
        public long idexportacaodocumentodestino { get; set; }
        public long idexportacaodocumentohorario { get; set; }
        /// <summary>
        /// dthoraexecucao is nullable, while dthoraexecucaoregeracao is not.
        /// </summary>
        public DateTime? dthoraexecucao { get; set; }
        public DateTime dtinc { get; set; }
    }
}
