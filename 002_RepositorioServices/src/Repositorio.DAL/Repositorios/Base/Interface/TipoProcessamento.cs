/*
 * Three processing modes with explicit values 0, 1 and 2.
 */
namespace Repositorio.DAL.Repositorios.Base.Interface
{
    public enum TipoProcessamento
    {
        ConsultaSituacao = 0,
        Transmitir = 1,
        ProcessamentoOffLine = 2
    }
}
