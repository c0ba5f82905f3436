/*
 * CT-e reference inside a delivery stop: a description and a key, both strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque
{
    public class TagCtes
    {
        public string descricaoCte { get; set; }
        public string chaveCte { get; set; }
    }
}
