namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Informações suplementares do CT-e (QR Code).
    /// </summary>
    public class TCTeInfCTeSupl
    {
        public string qrCodCTe { get; set; }
    }
}
