/*
 * Maps a fatura_baixalote row keyed by a long id, with an optional user code, grupo, empresa, and
 * two filial and unidade pairs, one of them for the document.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class fatura_baixalote
    {
        [Key]
        public long id { get; set; }
        public int? codigousuario { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filialdocumento { get; set; }
        public int unidadedocumento { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
    }
}
