namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class PedagioSolucao
    {
        public long id { get; set; }
    }
}
