/*
 * One EDI field. RegistroEDI.addCampo matches fields by campo, and a null campo never matches, so
 * such a field is always appended.
 */
namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public class CampoEDI
    {
        public int ordem { get; set; }
        /// <summary>
        /// valor is object, and tipo records the declared field type beside it.
        /// </summary>
        public object valor { get; set; }
        public string campo { get; set; }
        public TipoCampo tipo { get; set; }
        public string tabelaOrigem { get; set; }
        public string colunaOrigem { get; set; }
    }
}
