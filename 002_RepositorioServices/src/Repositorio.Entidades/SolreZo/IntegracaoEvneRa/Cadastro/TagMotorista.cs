/*
 * One driver for registration, identified by CPF and name, both strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class TagMotorista
    {
        public string cpfMotorista { get; set; }
        public string nomeMotorista { get; set; }
    }
}
