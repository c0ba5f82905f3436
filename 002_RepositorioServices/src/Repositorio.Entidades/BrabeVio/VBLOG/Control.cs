/*
 * Control block of an envDocSub request, carrying the tpRet code and an NSU kept as text.
 */
namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class Control
    {
        public int tpRet { get; set; }
        public string NSU { get; set; }
    }
}
