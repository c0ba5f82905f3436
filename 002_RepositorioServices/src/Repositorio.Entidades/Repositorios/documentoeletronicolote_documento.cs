using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class documentoeletronicolote_documento
    {
        [Key]
        public int sequencia { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        public string uf { get; set; }
        [NotMapped]
        public object tipodocumento { get; set; }
        public long numerolote { get; set; }
        [NotMapped]
        public object filialdocumento { get; set; }
        public string unidadedocumento { get; set; }
        public string cnpjcpfcodigoemissordocumento { get; set; }
        public string diferenciadornumerodocumento { get; set; }
        public string seriedocumento { get; set; }
        public DateTime? dtemissaodocumento { get; set; }
        [NotMapped]
        public object numerosequenciadocumento { get; set; }
        public string chaveacesso { get; set; }
        public int situacao { get; set; }
        public int sincronizarsefaz { get; set; }
        public DateTime dtinc { get; set; }
    }
}
