/*
 * Holds contact data for a motorista payload. Phone, fax and cell are each split into ddi, ddd and
 * number strings, with email and an IMEI alongside.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class ContatoMotorista
    {
        public string ddifone { get; set; }
        public string dddfone { get; set; }
        public string fone { get; set; }
        public string ddifax { get; set; }
        public string dddfax { get; set; }
        public string fax { get; set; }
        public string ddicelular { get; set; }
        public string dddcelular { get; set; }
        public string celular { get; set; }
        public string operadoracelular { get; set; }
        public string email { get; set; }
        /// <summary>
        /// numeroimei is a long, so an unset value reads as 0 and leading zeros are not kept.
        /// </summary>
        public long numeroimei { get; set; }
        public string fonesreferenciascontatos { get; set; }
    }
}
