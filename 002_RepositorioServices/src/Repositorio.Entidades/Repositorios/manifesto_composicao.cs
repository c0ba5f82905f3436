/*
 * Links a numero to one document under grupo and empresa, which together with numero form the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class manifesto_composicao
    {
        /// <summary>
        /// The key has no document columns, so each numero under a grupo and empresa holds only one
        /// document row.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long numero { get; set; }
        public int tipodocumento { get; set; }
        /// <summary>
        /// Only tipodocumento is required. The document's filial, unidade, diferenciadornumero,
        /// serie and numero are all nullable.
        /// </summary>
        public int? filialdocumento { get; set; }
        public int? unidadedocumento { get; set; }
        public int? diferenciadornumerodocumento { get; set; }
        public int? seriedocumento { get; set; }
        public int? numerodocumento { get; set; }
    }
}
