namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class RetEnvioTemperatura
    {
        public string title { get; set; }
        public object status { get; set; }
        public object detail { get; set; }
        public int codigo { get; set; }
        public object numcarga { get; set; }
        public object id { get; set; }
    }
}
