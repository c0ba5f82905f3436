/*
 * Selects the requested banking operation, with explicit codes 0 to 5 that cover boleto and Pix
 * actions.
 */
namespace Repositorio.Entidades.Types.BancoBrasil
{
    public enum Metodo
    {
        Baixar = 0,
        GerarPix = 1,
        CancelarPix = 2,
        ConsultarPix = 3,
        ListarBoletos = 4,
        RegistrarBoleto = 5
    }
}
