using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete_retorno
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public long sequenciaretorno { get; set; }
        public int operacao { get; set; }
        public long? codigoretornoadministradora { get; set; }
        [NotMapped]
        public object mensagemretornoadministradora { get; set; }
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
    }
}
