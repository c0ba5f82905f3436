/*
 * Maps a despesaoperacional row keyed by a long id, holding its grupo and empresa and the filial
 * and unidade of its document.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class despesaoperacional
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filialdocumento { get; set; }
        public int unidadedocumento { get; set; }
    }
}
