/*
 * Data sent for an infraction query: renavam, AIT, CNH, name and search date, with tipo and token,
 * all as strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retInfracaoDadosEnvio
    {
        public string Renavam { get; set; }
        public string Ait { get; set; }
        public string Cnh { get; set; }
        public string Nome { get; set; }
        public string DataPesquisa { get; set; }
        public string Tipo { get; set; }
        public string Token { get; set; }
    }
}
