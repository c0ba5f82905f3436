namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    public class retDistDFeIntLoteDistDFeIntDocZip
    {
        public string NSU { get; set; }
        public byte[] Value { get; set; }
        public string schema { get; set; }
    }
}
