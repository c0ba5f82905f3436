/*
 * One row per long id, with a nullable location (grupo, empresa, filial, unidade), the creating
 * codigousuario, the qtdtentativatransmissaopregr counter and a situacao code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_pregerenciamentorisco
    {
        [Key]
        public long id { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int codigousuario { get; set; }
        public int qtdtentativatransmissaopregr { get; set; }
        public int situacao { get; set; }
        /// <summary>
        /// dtinc is non-nullable, so a new object keeps DateTime.MinValue unless this field is set.
        /// </summary>
        public DateTime dtinc { get; set; }
    }
}
