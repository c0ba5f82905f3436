/*
 * Header row for one imported EDI file: its identifier, the supplier tax id, the import status and
 * date, a deletion flag, the file name and an optional import id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class arquivoedi_importado
    {
        [Key]
        public long id { get; set; }
        public string identificadorarquivo { get; set; }
        public string cnpjcpfcodigofornecedor { get; set; }
        public DateTime dtinc { get; set; }
        public int situacaoimportado { get; set; }
        /// <summary>
        /// dtimportado is not nullable, so every saved row carries some date here, even one that is
        /// not yet imported.
        /// </summary>
        public DateTime dtimportado { get; set; }
        public int excluido { get; set; }
        public string nomearquivo { get; set; }
        public long? idimportacaoedi { get; set; }
        public int usuariomarkimportar { get; set; }
    }
}
