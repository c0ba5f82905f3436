namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Contrato
    {
        public int numero { get; set; }
    }
}
