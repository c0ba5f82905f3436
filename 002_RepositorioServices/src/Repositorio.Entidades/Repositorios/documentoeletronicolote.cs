/*
 * Maps a lot of electronic documents, keyed by grupo, empresa, uf, tipodocumento and numerolote in
 * that order. A lot number therefore only has to be unique within one company, state and document
 * type. Each lot also carries a layout version, an int state, a receipt number and a transmission
 * attempt count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class documentoeletronicolote
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public string uf { get; set; }
        [Key, Column(Order = 3)]
        public int tipodocumento { get; set; }
        [Key, Column(Order = 4)]
        public long numerolote { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string versaolayout { get; set; }
        public int situacao { get; set; }
        public long numeroreciboentrega { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public DateTime dtinc { get; set; }
        /// <summary>
        /// Unlike dtinc, dtenvio is nullable.
        /// </summary>
        public DateTime? dtenvio { get; set; }
    }
}
