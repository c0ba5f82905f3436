namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class Cadastro
    {
        public bool contemErro { get; set; }
        public string descricaoErro { get; set; }
    }
}
