/*
 * Reply to a temperature update: title, status and detail, a code, the load number and a record
 * id.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class RetAtualizarTemperatura
    {
        public string title { get; set; }
        public int status { get; set; }
        public string detail { get; set; }
        public int codigo { get; set; }
        public string numcarga { get; set; }
        public long id { get; set; }
    }
}
