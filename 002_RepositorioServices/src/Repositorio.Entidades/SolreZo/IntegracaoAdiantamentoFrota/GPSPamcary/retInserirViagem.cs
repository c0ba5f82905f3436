/*
 * Reply to a Pamcard trip insertion: a success flag, a description, and the administrator's
 * situation and error codes as strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class retInserirViagem
    {
        public bool sucesso { get; set; }
        public string descricao { get; set; }
        public string codigoSituacaoAdministradora { get; set; }
        public string codigoErroAdministradora { get; set; }
    }
}
