using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete_arquivo
    {
        [Key]
        public int sequencia { get; set; }
        public long sequenciaarquivo { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int operacao { get; set; }
        public string arquivoenvio { get; set; }
        public string arquivoretorno { get; set; }
        public int tipoarquivo { get; set; }
        public DateTime dtinc { get; set; }
    }
}
