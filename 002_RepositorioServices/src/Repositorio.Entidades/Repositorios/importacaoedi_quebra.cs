/*
 * Lists the ordered breaks of an importacaoedi, keyed by idimportacaoedi and ordem, each naming a
 * tabelanome and an editipo_registro.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi_quebra
    {
        /// <summary>
        /// These columns are not key parts, so one idimportacaoedi cannot hold two rows with the
        /// same ordem.
        /// </summary>
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int editipo { get; set; }
        [Key, Column(Order = 0)]
        public long idimportacaoedi { get; set; }
        [Key, Column(Order = 1)]
        public int ordem { get; set; }
        public int editipo_registro { get; set; }
        public string tabelanome { get; set; }
    }
}
