/*
 * Maps a value read from a file to the value to write for one field mapping; the key is
 * idimportacaoedicampotabela plus valorarquivo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi_campo_tabela_valor
    {
        /// <summary>
        /// grupo and empresa are outside the key, so they never tell two rows apart.
        /// </summary>
        public int grupo { get; set; }
        public int empresa { get; set; }
        [Key, Column(Order = 0)]
        public long idimportacaoedicampotabela { get; set; }
        [Key, Column(Order = 1)]
        public string valorarquivo { get; set; }
        public string valorgravar { get; set; }
    }
}
