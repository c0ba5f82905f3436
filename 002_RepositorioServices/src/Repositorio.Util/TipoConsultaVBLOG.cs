namespace Repositorio.Util
{
    public enum TipoConsultaVBLOG
    {
        ConsultaNFe = 0,
        UploadCTe = 1,
        Consulta = 2,
        ConsultaCTeCancelado = 3
    }
}
