namespace Repositorio.Entidades.SolreZo.Cadastro
{
    /// <summary>
    /// Resposta da API pública de CNPJ da ReceitaWS (status "OK" ou "ERROR" com a mensagem).
    /// </summary>
    public class CadastroReceita
    {
        public string status { get; set; }
        public string message { get; set; }
        public string cnpj { get; set; }
        public string nome { get; set; }
        public string fantasia { get; set; }
        public string situacao { get; set; }

        public Cadastro toCadastro()
        {
            return new Cadastro
            {
                contemErro = status != "OK",
                descricaoErro = status != "OK" ? message : null,
                cnpj = cnpj,
                razaoSocial = nome,
                nomeFantasia = fantasia,
                situacao = situacao
            };
        }
    }
}
