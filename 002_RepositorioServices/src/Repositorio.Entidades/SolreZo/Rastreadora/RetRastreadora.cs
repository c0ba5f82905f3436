/*
 * Result of a tracker call: a success flag, and an error message for when it fails.
 */
namespace Repositorio.Entidades.SolreZo.Rastreadora
{
    public class RetRastreadora
    {
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
    }
}
