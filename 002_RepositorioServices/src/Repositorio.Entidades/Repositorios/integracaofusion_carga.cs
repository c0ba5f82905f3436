/*
 * One row per long id with two situacao codes, a dtvinculacao date, numerovinculado, an attempt
 * counter, grupo and empresa.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaofusion_carga
    {
        [Key]
        public long id { get; set; }
        public int situacao { get; set; }
        public int situacaoconfirmacaofusion { get; set; }
        public DateTime dtvinculacao { get; set; }
        public int numerovinculado { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
    }
}
