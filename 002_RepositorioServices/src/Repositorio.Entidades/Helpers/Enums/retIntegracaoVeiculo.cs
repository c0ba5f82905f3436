namespace Repositorio.Entidades.Helpers.Enums
{
    public class retIntegracaoVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
