namespace Repositorio.Entidades.SolreZo.Cadastro
{
    /// <summary>
    /// Endereço do CEP, nos campos do ViaCEP; erro quando o CEP não existe.
    /// </summary>
    public class CEP
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string cep { get; set; }
        public string logradouro { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string localidade { get; set; }
        public string uf { get; set; }
        public string ibge { get; set; }
    }
}
