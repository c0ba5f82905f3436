/*
 * Holds one settings row per grupo, empresa and filial, which together form the composite key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class manifestacaodestinatario_parametro
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        /// <summary>
        /// The first two columns may be null. notafiscalentradaautomatico is non-nullable and reads
        /// 0 when unset.
        /// </summary>
        public int? unidadeimportacaonotafiscalentrada { get; set; }
        public int? notafiscalentradaautomaticousuarioemissor { get; set; }
        public int notafiscalentradaautomatico { get; set; }
    }
}
