namespace Repositorio.Entidades.SolreZo.Arquivo
{
    public class ValidarConfiguracaoArmazenamentoResponse
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
