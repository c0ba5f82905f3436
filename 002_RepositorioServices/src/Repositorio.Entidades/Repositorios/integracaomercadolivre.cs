/*
 * One row per long id for a location and idcadastrointegracao, with handlingunit, channel,
 * facilityid, a proximaconsulta string, situacao codes, an error message and an attempt counter.
 * Both detalhe classes carry a long idintegmerclivre of the same type as id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomercadolivre
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public long idcadastrointegracao { get; set; }
        public int situacao { get; set; }
        public int tipooperacao { get; set; }
        public long handlingunit { get; set; }
        public string proximaconsulta { get; set; }
        public string channel { get; set; }
        public string facilityid { get; set; }
        /// <summary>
        /// dtenvio and dtalt are nullable, so null means no date has been set.
        /// </summary>
        public DateTime? dtenvio { get; set; }
        public string mensagemerro { get; set; }
        public int situacaovinculodocumento { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public DateTime? dtalt { get; set; }
    }
}
