using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaopneu_configuracao
    {
        [Key]
        public long id { get; set; }
        public int idintegracaopneu { get; set; }

        /// <summary>
        /// Endereço da API da integração de pneus (Aferineu).
        /// </summary>
        public string urlwebservice { get; set; }
        public string token { get; set; }
    }
}
