/*
 * One name/value pair of strings, the element type of ImpItem.paramList.
 */
namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class Param
    {
        public string nome { get; set; }
        public string value { get; set; }
    }
}
