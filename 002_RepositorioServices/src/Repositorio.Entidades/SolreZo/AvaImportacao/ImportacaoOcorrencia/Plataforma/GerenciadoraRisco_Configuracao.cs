namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class GerenciadoraRisco_Configuracao
    {
        public long usuariogerenciadorarisco { get; set; }
        public string senhagerenciadorarisco { get; set; }
    }
}
