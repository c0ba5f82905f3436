/*
 * Four members with explicit codes 1 to 4, so their numbers stay fixed.
 */
namespace Repositorio.Util
{
    public enum TipoConsultaVBLOG
    {
        Consulta = 1,
        ConsultaCTeCancelado = 2,
        ConsultaNFe = 3,
        UploadCTe = 4
    }
}
