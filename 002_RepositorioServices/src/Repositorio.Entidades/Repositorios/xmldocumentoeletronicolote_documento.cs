using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldocumentoeletronicolote_documento
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string uf { get; set; }
        public string tipodocumento { get; set; }
        public long numerolote { get; set; }
        public string filialdocumento { get; set; }
        public string unidadedocumento { get; set; }
        public string cnpjcpfcodigoemissordocumento { get; set; }
        public string diferencidornumerodocumento { get; set; }
        public string seriedocumento { get; set; }
        public DateTime? dtemissaodocumento { get; set; }
        public string numerosequenciadocumento { get; set; }
        public string xmldocumento { get; set; }
    }
}
