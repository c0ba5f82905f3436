namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class JsonAssociarOcorrencia
    {
        public string chaveacessocte { get; set; }
        public string chaveacessonfe { get; set; }
        public int codigoocorrenciainterna { get; set; }
        public string dataocorrencia { get; set; }
        public string nomearquivo { get; set; }
        public string conteudoarquivo { get; set; }
        public long? codigomotivo { get; set; }
        public string recebedor { get; set; }
        public string observacao { get; set; }
    }
}
