/*
 * Carries a geolocation lookup result: the coordinates as text, the resolved address parts from
 * country down to number and postcode, an error flag with a message, and the raw request and reply
 * XML.
 */
namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class Localizacao
    {
        public bool erro { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string mensagem { get; set; }
        public string xmlEnvio { get; set; }
        public string xmlRetorno { get; set; }
        public string descricaoposicao { get; set; }
        public string pais { get; set; }
        public string uf { get; set; }
        public string cidade { get; set; }
        public string bairro { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string cep { get; set; }
    }
}
