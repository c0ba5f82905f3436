/*
 * Customer at a trip stop: code, contacts, address and map position.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Cliente
    {
        public long codigo { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
        public string razao { get; set; }
        public string endereco { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string pais { get; set; }
        public string cep { get; set; }
        /// <summary>
        /// Latitude and longitude are strings, so their format is not checked here.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string regiao { get; set; }
    }
}
