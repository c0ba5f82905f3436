/*
 * An item of an EDI pre-invoice, with text identifiers pk and fk from the file, its own import
 * status, and the invoice's date, series, number, access key and client freight value.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class arquivoedi_prefatura_item
    {
        [Key]
        public long id { get; set; }
        public long idarquivoedi_importado { get; set; }
        public string pk { get; set; }
        public string fk { get; set; }
        public int situacaoimportado { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public DateTime? dtemissaonotafiscal { get; set; }
        /// <summary>
        /// serienotafiscal is a string while numeronotafiscal is an int, unlike the pre-invoice
        /// header, where both are ints.
        /// </summary>
        public string serienotafiscal { get; set; }
        public int numeronotafiscal { get; set; }
        public string chaveacessonfe { get; set; }
        public decimal valorfretecliente { get; set; }
    }
}
