namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class Ambiente
    {
        public static Ambiente Producao { get; set; }
    }
}
