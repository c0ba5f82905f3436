/*
 * Error entry with a code and a description, both held as strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa
{
    public class TagErro
    {
        public string codigo { get; set; }
        public string descricao { get; set; }
    }
}
