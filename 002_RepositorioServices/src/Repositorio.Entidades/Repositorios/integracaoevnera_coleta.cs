/*
 * Tracks one coleta identified by the columns from grupo to numero, keeping situacao, a message,
 * request and response JSON and the last change date for each long id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoevnera_coleta
    {
        [Key]
        public long id { get; set; }
        public int situacao { get; set; }
        public string mensagemretorno { get; set; }
        public string jsonenvio { get; set; }
        public string jsonretorno { get; set; }
        public DateTime dtalt { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int numero { get; set; }
    }
}
