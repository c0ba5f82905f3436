/*
 * Maps a party address shared by rem, exped, receb, dest and toma4, adding country fields to the
 * issuer layout.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Endereço (tipo TEndereco).
    /// </summary>
    public class TEndereco
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string cMun { get; set; }
        public string xMun { get; set; }
        public string CEP { get; set; }
        public TUf UF { get; set; }
        /// <summary>
        /// Optional country pair; null values are omitted.
        /// </summary>
        public string cPais { get; set; }
        public string xPais { get; set; }
    }
}
