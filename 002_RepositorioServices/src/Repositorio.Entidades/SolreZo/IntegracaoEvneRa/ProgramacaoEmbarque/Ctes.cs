/*
 * CT-e entry with sender and recipient CNPJ, description and key in lowercase names; TagCtes holds
 * only the last two.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque
{
    public class Ctes
    {
        public string cnpjremetente { get; set; }
        public string destinatariocnpj { get; set; }
        public string descricaocte { get; set; }
        public string chavecte { get; set; }
    }
}
