namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Estado
    {
        public string nome { get; set; }
    }
}
