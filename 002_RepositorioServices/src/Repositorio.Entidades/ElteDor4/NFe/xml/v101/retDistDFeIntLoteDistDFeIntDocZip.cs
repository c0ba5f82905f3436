namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    public class retDistDFeIntLoteDistDFeIntDocZip
    {
        public string NSU { get; set; }
        public byte[] Value { get; set; }
        public string schema { get; set; }
    }
}
