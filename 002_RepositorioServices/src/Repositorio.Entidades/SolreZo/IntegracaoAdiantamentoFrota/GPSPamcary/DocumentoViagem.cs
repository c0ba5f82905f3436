namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class DocumentoViagem
    {
        public TipoDocumentoViagem tipo { get; set; }
        public string numero { get; set; }
        public int quantidade { get; set; }
    }
}
