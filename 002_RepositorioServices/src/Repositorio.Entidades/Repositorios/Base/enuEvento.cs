/*
 * Named event codes, each with an explicit fixed number that stored or compared values must match
 * exactly.
 */
namespace Repositorio.Entidades.Repositorios.Base
{
    public enum enuEvento
    {
        Consulta_NFe_MDe = 210210,
        Desco_Operacao_MDe = 210220,
        Aviso_Recebimento = 270000,
        Consulta_MFe_MDe = 3
    }
}
