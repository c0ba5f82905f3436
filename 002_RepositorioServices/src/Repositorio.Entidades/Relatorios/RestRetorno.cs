namespace Repositorio.Entidades.Relatorios
{
    public class RestRetorno
    {
        public SituacaoRetorno situacao { get; set; }
        public string descricaoRetorno { get; set; }
    }
}
