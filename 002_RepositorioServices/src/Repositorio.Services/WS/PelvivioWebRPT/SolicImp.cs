/*
 * Request for WebRPT.GerarPDF: a version string plus the reports to render.
 */
namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class SolicImp
    {
        public string versao { get; set; }
        public Rpt[] RPT { get; set; }
    }
}
