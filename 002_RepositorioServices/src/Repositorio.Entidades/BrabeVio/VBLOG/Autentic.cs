/*
 * Holds the CNPJ and token placed in the Autentic element of the envDocSub, envDocSubNFe and
 * recepDocSub requests.
 */
namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class Autentic
    {
        public string xCNPJ { get; set; }
        public string xToken { get; set; }
    }
}
