/*
 * One row per long id with situacaointegracao, an inclusion date, an attempt counter, grupo and
 * empresa.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaofusion_entrega
    {
        [Key]
        public long id { get; set; }
        public int situacaointegracao { get; set; }
        public DateTime dtinc { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
    }
}
