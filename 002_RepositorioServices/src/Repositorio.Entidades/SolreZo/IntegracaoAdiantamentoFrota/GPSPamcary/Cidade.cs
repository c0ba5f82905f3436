namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Cidade
    {
        public string ibge { get; set; }
        public string nome { get; set; }
    }
}
