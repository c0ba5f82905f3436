namespace Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro
{
    public class DadosCancelamento
    {
        public string validateFiscalDocument { get; set; }
    }
}
