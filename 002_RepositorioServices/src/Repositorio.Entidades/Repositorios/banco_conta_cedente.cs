using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class banco_conta_cedente
    {
        [Key]
        public string codigoconvenio { get; set; }
        [NotMapped]
        public object idcadastrointegracao { get; set; }
        public string agencia { get; set; }
        public string codigocedente { get; set; }
        public string modalidadecobranca { get; set; }
        public string codigooperacao { get; set; }
        public string codigocarteira { get; set; }
        public string instrucaoprotesto { get; set; }
        public string tipodocumento { get; set; }
        public int? gerarnuerodocumentocomposto { get; set; }
        public string codigodesconto { get; set; }
        public decimal? percentualvalordesconto { get; set; }
        public string codigojurosmora { get; set; }
    }
}
