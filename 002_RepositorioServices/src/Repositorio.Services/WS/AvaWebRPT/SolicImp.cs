/*
 * Request for GerarPDF: a version string plus the array of Rpt reports.
 */
namespace Repositorio.Services.WS.AvaWebRPT
{
    public class SolicImp
    {
        public string versao { get; set; }
        public Rpt[] RPT { get; set; }
    }
}
