namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class RetAtualizarTemperatura
    {
        public string title { get; set; }
        public string status { get; set; }
        public string detail { get; set; }
        public int codigo { get; set; }
        public object numcarga { get; set; }
        public object id { get; set; }
    }
}
