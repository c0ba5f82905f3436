/*
 * Existence flag plus a nullable id, so the id can be absent.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_consulta_ipvadpvat
    {
        public bool ExisteIpvaDpvat { get; set; }
        public int? IdIpvaDpvat { get; set; }
    }
}
