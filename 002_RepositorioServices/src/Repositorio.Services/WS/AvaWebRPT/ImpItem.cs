/*
 * Pairs a PDF name with its array of Param name/value pairs.
 */
namespace Repositorio.Services.WS.AvaWebRPT
{
    public class ImpItem
    {
        public string nomePDF { get; set; }
        public Param[] paramList { get; set; }
    }
}
