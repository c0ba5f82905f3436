namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Unidade
    {
        public Documento documento { get; set; }
    }
}
