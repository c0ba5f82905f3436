namespace Repositorio.Entidades.Repositorios.Base
{
    public enum enuEvento
    {
        Consulta_NFe_MDe = 0,
        Desco_Operacao_MDe = 1,
        Aviso_Recebimento = 2,
        Consulta_MFe_MDe = 3
    }
}
