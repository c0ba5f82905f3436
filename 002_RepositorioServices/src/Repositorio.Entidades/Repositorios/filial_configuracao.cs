using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filial_configuracao
    {
        [Key]
        public string ultimonsucte { get; set; }
        public string ultimonsu { get; set; }
        public DateTime dtultimaconsultanfedfe4 { get; set; }
        public string mensagemretornonfedfe4 { get; set; }
    }
}
