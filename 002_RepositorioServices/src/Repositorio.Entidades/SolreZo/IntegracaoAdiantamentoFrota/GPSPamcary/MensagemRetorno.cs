/*
 * Message returned by Pamcard; unlike the request classes, its properties carry no field-name
 * attributes.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class MensagemRetorno
    {
        public string codigoErroAdministradora { get; set; }
        public string descricao { get; set; }
        public TipoMensagemRetorno tipo { get; set; }
    }
}
