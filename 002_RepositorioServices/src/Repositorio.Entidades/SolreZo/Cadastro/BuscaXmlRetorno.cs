/*
 * Lookup result holding a contemErro flag and descricaoErro text.
 */
namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class BuscaXmlRetorno
    {
        public bool contemErro { get; set; }
        public string descricaoErro { get; set; }
    }
}
