/*
 * One report in a SolicImp: its name, report bytes and path, database connection and print items.
 */
namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class Rpt
    {
        public string nome { get; set; }
        public byte[] arquivoRPT { get; set; }
        public string caminhoRPT { get; set; }
        public ConexaoBD conexaoBD { get; set; }
        public ImpItem[] impList { get; set; }
    }
}
