/*
 * One carrier for registration, identified by CNPJ and company name, both strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class TagTransportadora
    {
        public string cnpjTransportadora { get; set; }
        public string razaoSocialTransportadora { get; set; }
    }
}
