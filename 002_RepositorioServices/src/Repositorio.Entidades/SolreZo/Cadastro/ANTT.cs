/*
 * Check result holding a contemErro flag and descricaoErro text.
 */
namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class ANTT
    {
        public bool contemErro { get; set; }
        public string descricaoErro { get; set; }
    }
}
