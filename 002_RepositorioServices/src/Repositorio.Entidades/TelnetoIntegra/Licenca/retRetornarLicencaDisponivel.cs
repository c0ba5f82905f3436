namespace Repositorio.Entidades.TelnetoIntegra.Licenca
{
    public class retRetornarLicencaDisponivel
    {
        public bool erro { get; set; }
        public bool? idclientenaoconfere { get; set; }
        public string produto { get; set; }
    }
}
