namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetOcorrenciaEvento
    {
        public string body { get; set; }
    }
}
