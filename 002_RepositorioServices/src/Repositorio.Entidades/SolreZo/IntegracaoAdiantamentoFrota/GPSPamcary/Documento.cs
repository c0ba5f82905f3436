namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Documento
    {
        public string numero { get; set; }
        public TipoDocumentoPessoa tipo { get; set; }
    }
}
