namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class CEP
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
