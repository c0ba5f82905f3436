using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class fatura_baixalote
    {
        [Key]
        public long id { get; set; }
        public long? codigousuario { get; set; }
        public string grupo { get; set; }
        public bool? empresa { get; set; }
        public string filialdocumento { get; set; }
        public string unidadedocumento { get; set; }
        public string filial { get; set; }
        public string unidade { get; set; }
    }
}
