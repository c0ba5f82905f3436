/*
 * A row keyed by an int sequencia, holding a user code, chaveacesso, mensagem and dtinc.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class xmlemissaonotafiscalentrada
    {
        [Key]
        public int sequencia { get; set; }
        public long codigousuario { get; set; }
        public string chaveacesso { get; set; }
        /// <summary>
        /// situacaoexcluir and situacaoemissao are plain ints with no named values here.
        /// </summary>
        public int situacaoexcluir { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }
        public int situacaoemissao { get; set; }
    }
}
