namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Contratante
    {
        public Documento documento { get; set; }
    }
}
