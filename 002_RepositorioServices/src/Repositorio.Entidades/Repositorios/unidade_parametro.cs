using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class unidade_parametro
    {
        [Key]
        public int emitirdocumentoeletronico { get; set; }
        public int contingenciadocumentoeletronico { get; set; }
        public int? modalidadecontingencia { get; set; }
        public int? quantidadedocumentosloteemissaocontingencia { get; set; }
        public int? quantidadedocumentosloteemissaonormal { get; set; }
        public int utilizarseriedistinta { get; set; }
        public int? seriepadrao { get; set; }
        public int imprimirafretamentoaposdocumento { get; set; }
    }
}
