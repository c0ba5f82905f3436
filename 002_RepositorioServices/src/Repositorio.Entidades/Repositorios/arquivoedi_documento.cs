/*
 * A document read from an imported EDI file, tied to that file by idarquivoedi_importado, with its
 * total and the tax ids of the four parties.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class arquivoedi_documento
    {
        [Key]
        public long id { get; set; }
        public long idarquivoedi_importado { get; set; }
        public string pk { get; set; }
        /// <summary>
        /// valortotal is nullable, so a document may be stored without a total.
        /// </summary>
        public decimal? valortotal { get; set; }
        public string cnpjcpfcodigoremetente { get; set; }
        public string cnpjcpfcodigodestinatario { get; set; }
        public string cnpjcpfcodigotomador { get; set; }
        public string cnpjcpfcodigoexpedidor { get; set; }
        public int tipocadastro { get; set; }
    }
}
