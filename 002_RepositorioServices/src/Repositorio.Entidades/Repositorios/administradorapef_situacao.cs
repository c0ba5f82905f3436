/*
 * Maps an external status code to an internal status number for a given code, type and version.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class administradorapef_situacao
    {
        /// <summary>
        /// Four-part key in the order codigo, tipo, codigosituacao, versao, so the same external
        /// code can map to a different internal number in each version.
        /// </summary>
        [Key, Column(Order = 0)]
        public int codigo { get; set; }
        [Key, Column(Order = 1)]
        public int tipo { get; set; }
        [Key, Column(Order = 2)]
        public string codigosituacao { get; set; }
        [Key, Column(Order = 3)]
        public string versao { get; set; }
        public long codigosituacaointerna { get; set; }
    }
}
