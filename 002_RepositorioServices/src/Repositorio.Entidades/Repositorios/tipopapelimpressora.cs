using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Tipos de papel das impressoras (customizado = 1 cria o formulário na impressora).
    /// </summary>
    public class tipopapelimpressora
    {
        [Key]
        public int id { get; set; }
        public string nome { get; set; }
        public int customizado { get; set; }
        public decimal largura { get; set; }
        public decimal altura { get; set; }
    }
}
