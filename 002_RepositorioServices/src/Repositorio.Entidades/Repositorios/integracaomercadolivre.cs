using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomercadolivre
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [NotMapped]
        public object id { get; set; }
        public int situacao { get; set; }
        public long idcadastrointegracao { get; set; }
        public int tipooperacao { get; set; }
        public long handlingunit { get; set; }
        public string proximaconsulta { get; set; }
        public DateTime dtalt { get; set; }
        public string mensagemerro { get; set; }
        public string channel { get; set; }
        public string facilityid { get; set; }
        public DateTime? dtenvio { get; set; }
        public int situacaovinculodocumento { get; set; }
        public int qtdtentativatransmissao { get; set; }
    }
}
