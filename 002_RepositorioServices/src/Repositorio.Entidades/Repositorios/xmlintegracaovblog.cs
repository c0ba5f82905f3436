using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class xmlintegracaovblog
    {
        [Key]
        public int downloadxmlnfe { get; set; }
        public string chaveacessocte { get; set; }
        public int enviarctesubcontratacao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime dtalt { get; set; }
    }
}
