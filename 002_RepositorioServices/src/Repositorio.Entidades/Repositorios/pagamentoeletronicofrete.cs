using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete
    {
        [Key]
        public string sequencia { get; set; }
        public int? administradorapef { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        public string idviagemadministradora { get; set; }
        public int filial { get; set; }
        public int codigousuario { get; set; }
        public int? unidade { get; set; }
        public int dratevioi { get; set; }
        public string numerociot { get; set; }
        public DateTime? dtencerramento { get; set; }
        public int encerrarautomaticamente { get; set; }
        public int qtdtentativaencerramento { get; set; }
        public DateTime? dtinc { get; set; }
    }
}
