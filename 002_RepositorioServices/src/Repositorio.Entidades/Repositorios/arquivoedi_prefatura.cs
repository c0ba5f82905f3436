/*
 * A pre-invoice read from an imported EDI file, linked to that file by idarquivoedi_importado and
 * identified inside it by pk.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class arquivoedi_prefatura
    {
        [Key]
        public long id { get; set; }
        public long idarquivoedi_importado { get; set; }
        public string pk { get; set; }
        public int vinculocliente { get; set; }
        /// <summary>
        /// Both dates are nullable, while the series and the number are plain ints that default to
        /// 0.
        /// </summary>
        public DateTime? dtemissao { get; set; }
        public int seriedocumento { get; set; }
        public int numerodocumento { get; set; }
        public DateTime? dtemissaodocumento { get; set; }
        public string chaveacessodocumento { get; set; }
    }
}
