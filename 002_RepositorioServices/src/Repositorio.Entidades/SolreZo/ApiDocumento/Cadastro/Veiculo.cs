namespace Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro
{
    public class Veiculo
    {
        public string acao { get; set; }
        public string veiculo { get; set; }
    }
}
