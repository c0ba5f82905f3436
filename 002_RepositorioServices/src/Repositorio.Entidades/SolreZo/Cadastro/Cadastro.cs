namespace Repositorio.Entidades.SolreZo.Cadastro
{
    /// <summary>
    /// Dados cadastrais de uma empresa pelo CNPJ.
    /// </summary>
    public class Cadastro
    {
        public bool contemErro { get; set; }
        public string descricaoErro { get; set; }
        public string cnpj { get; set; }
        public string razaoSocial { get; set; }
        public string nomeFantasia { get; set; }
        public string situacao { get; set; }
    }
}
