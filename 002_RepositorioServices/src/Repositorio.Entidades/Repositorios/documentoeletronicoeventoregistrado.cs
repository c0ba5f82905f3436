/*
 * Maps one registered event of an electronic document, keyed by the long sequencia. The fields
 * from tipodocumento through numerosequenciadocumento identify the document. The rest hold the
 * event's own data: number, description, int state, emission environment, date, lot, protocol,
 * response text and a hash with its date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class documentoeletronicoeventoregistrado
    {
        [Key]
        public long sequencia { get; set; }
        public int tipodocumento { get; set; }
        public int grupodocumento { get; set; }
        public int empresadocumento { get; set; }
        public int filialdocumento { get; set; }
        public int unidadedocumento { get; set; }
        public int diferenciadornumerodocumento { get; set; }
        public int seriedocumento { get; set; }
        public long numerosequenciadocumento { get; set; }
        public int documentoeletronicoevento { get; set; }
        public int sequenciaevento { get; set; }
        public string descricaoevento { get; set; }
        public int situacao { get; set; }
        public int ambienteemissao { get; set; }
        public DateTime? dtevento { get; set; }
        public string idevento { get; set; }
        /// <summary>
        /// Lot and protocol numbers are nullable, so a row can hold an event that has neither.
        /// </summary>
        public long? numerolote { get; set; }
        public long? numeroprotocolo { get; set; }
        public string descricaostatusresposta { get; set; }
        public string hash { get; set; }
        public DateTime? datahash { get; set; }
        public int tipoinclusao { get; set; }
    }
}
