/*
 * One imported infraction notification for a plate and renavam: date and time as strings,
 * infraction and agency codes as long, then description, place, city, AIT, issuing agency and a
 * screenshot string, plus iderro and message for errors.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retImportarNotficacao
    {
        public string placa { get; set; }
        public string renavam { get; set; }
        public string data_infracao { get; set; }
        public string hora { get; set; }
        public long codigo_infracao { get; set; }
        public string desdobramento { get; set; }
        public string descricao { get; set; }
        public string local { get; set; }
        public string municipio { get; set; }
        public string ait { get; set; }
        public long codigo_orgao { get; set; }
        public string orgao_autuador { get; set; }
        public string screenshot { get; set; }
        public string iderro { get; set; }
        public string message { get; set; }
    }
}
