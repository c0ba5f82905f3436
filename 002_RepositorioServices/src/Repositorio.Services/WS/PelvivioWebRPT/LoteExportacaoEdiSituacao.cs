namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class LoteExportacaoEdiSituacao
    {
        public static short Aberto { get; set; }
    }
}
