namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Cartao
    {
        public long numero { get; set; }
        public Portador portador { get; set; }
    }
}
