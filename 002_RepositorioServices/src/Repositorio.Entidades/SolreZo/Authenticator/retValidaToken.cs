/*
 * Token validation result: a validity flag plus the grupo, empresa and filial ids.
 */
namespace Repositorio.Entidades.SolreZo.Authenticator
{
    public class retValidaToken
    {
        public bool valido { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
    }
}
