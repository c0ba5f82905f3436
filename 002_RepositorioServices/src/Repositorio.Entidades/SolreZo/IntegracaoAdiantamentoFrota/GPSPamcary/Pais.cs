namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Pais
    {
        public string nome { get; set; }
    }
}
