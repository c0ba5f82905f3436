/*
 * Holds each administrator response under the parent key, numbered by sequenciaretorno, with an
 * operacao, a situacao and dtinc.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete_retorno
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long sequencia { get; set; }
        /// <summary>
        /// With sequenciaretorno in the key, one parent can keep many responses, e.g.
        /// sequenciaretorno 1, 2 and 3 for three calls.
        /// </summary>
        [Key, Column(Order = 3)]
        public long sequenciaretorno { get; set; }
        public int operacao { get; set; }
        /// <summary>
        /// codigoretornoadministradora is nullable, so a row can carry only a message, or neither.
        /// </summary>
        public long? codigoretornoadministradora { get; set; }
        public string mensagemretornoadministradora { get; set; }
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
    }
}
