/*
 * Toll tag data in which every field, including dates and statuses, is a string, with no Pamcard
 * field-name attributes.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Tag
    {
        public string adesaoData { get; set; }
        public string adesaoStatus { get; set; }
        public string tagNumero { get; set; }
        public string tagPlaca { get; set; }
        public string tagStatus { get; set; }
        public string valepedagioIndicador { get; set; }
    }
}
