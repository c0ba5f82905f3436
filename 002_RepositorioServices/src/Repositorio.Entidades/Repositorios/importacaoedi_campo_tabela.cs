/*
 * Describes one field mapping per long id, linked to an importacaoedi row by idimportacaoedi. Each
 * mapping has an optional sequence and break order, a field name, a value and the characters to
 * remove.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi_campo_tabela
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int editipo { get; set; }
        public long idimportacaoedi { get; set; }
        public int editipo_registro { get; set; }
        /// <summary>
        /// Both are nullable, so a mapping can have no sequenciacampo or ordemquebra.
        /// </summary>
        public int? sequenciacampo { get; set; }
        public int? ordemquebra { get; set; }
        public string valor { get; set; }
        public string camponome { get; set; }
        public int tipooperacao { get; set; }
        public string removercaracteres { get; set; }
        public int utilizarquebraespecifica { get; set; }
    }
}
