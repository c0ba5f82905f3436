/*
 * One REST call parameter: its TipoParametro kind, name, text value and byte content.
 */
namespace Repositorio.Util
{
    public class RestParametro
    {
        public TipoParametro tipo { get; set; }
        public string nome { get; set; }
        public string valor { get; set; }
        public byte[] arquivo { get; set; }
    }
}
