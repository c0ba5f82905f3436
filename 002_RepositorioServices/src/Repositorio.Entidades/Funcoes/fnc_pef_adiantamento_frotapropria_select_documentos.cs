/*
 * One document row of an advance payment, holding the type, series, number, weight, goods value,
 * sequence text, optional quantity and goods nature code.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_select_documentos
    {
        /// <summary>
        /// tipoDocumento uses an enum type from another namespace.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta.TipoDocumento tipoDocumento { get; set; }
        public int serieSigla { get; set; }
        public string numero { get; set; }
        public decimal peso { get; set; }
        public decimal valorMercadoria { get; set; }
        public string sequencialDocumento { get; set; }
        public int? quantidade { get; set; }
        public long codigoNaturezaMercadoria { get; set; }
    }
}
