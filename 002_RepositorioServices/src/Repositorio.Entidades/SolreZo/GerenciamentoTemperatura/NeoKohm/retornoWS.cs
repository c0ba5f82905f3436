/*
 * Record of one web service call: the method, the error flag and message, the JSON sent and
 * received, and the tracking and load ids.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm
{
    public class retornoWS
    {
        public long idGerenciamentoTemperatura { get; set; }
        public string metodo { get; set; }
        public bool erro { get; set; }
        public string jsonRetorno { get; set; }
        public string mensagem { get; set; }
        public string jsonEnvio { get; set; }
        public string idCarga { get; set; }
    }
}
