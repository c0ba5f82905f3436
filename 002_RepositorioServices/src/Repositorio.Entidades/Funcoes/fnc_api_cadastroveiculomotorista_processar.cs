/*
 * Links a driver, given by CNPJ/CPF, with an active flag and a padrao marker.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_api_cadastroveiculomotorista_processar
    {
        public string cnpjcpfmotorista { get; set; }
        public bool ativoinativo { get; set; }
        public string padrao { get; set; }
    }
}
