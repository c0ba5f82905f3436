/*
 * Vehicle send request: plate, renavam, state (uf), fleet and prefix, plus the tipo and token
 * strings, all as text.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class envEnviarVeiculo
    {
        public string placa { get; set; }
        public string renavam { get; set; }
        public string uf { get; set; }
        public string frota { get; set; }
        public string prefixo { get; set; }
        public string tipo { get; set; }
        public string token { get; set; }
    }
}
