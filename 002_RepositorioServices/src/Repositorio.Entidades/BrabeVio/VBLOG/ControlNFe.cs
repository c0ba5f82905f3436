/*
 * Control block of an envDocSubNFe request, carrying tpRet and the NF-e access key in chaveNFe.
 */
namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class ControlNFe
    {
        public int tpRet { get; set; }
        public string chaveNFe { get; set; }
    }
}
