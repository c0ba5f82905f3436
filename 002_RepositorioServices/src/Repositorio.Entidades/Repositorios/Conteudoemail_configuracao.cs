using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class Conteudoemail_configuracao
    {
        [Key]
        public int tipodocumento { get; set; }
        public int idconteudoemailfinalidade { get; set; }
        public string conteudoemail { get; set; }
    }
}
