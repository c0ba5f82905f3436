using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class averbacaoseguro
    {
        [Key]
        public long sequencia { get; set; }
        public int? tipodocumento { get; set; }
        public DateTime dtemissaodocumento { get; set; }
        public DateTime dtinc { get; set; }
        public int situacao { get; set; }
        public string xmlretorno { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        [NotMapped]
        public object filialdocumento { get; set; }
        [NotMapped]
        public object unidadedocumento { get; set; }
        [NotMapped]
        public object diferenciadornumerodocumento { get; set; }
        [NotMapped]
        public object seriedocumento { get; set; }
        [NotMapped]
        public object numerodocumento { get; set; }
        public int evento { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public int usuarioemissor { get; set; }
        public string cnpjcpfcodigoemissordocumento { get; set; }
    }
}
