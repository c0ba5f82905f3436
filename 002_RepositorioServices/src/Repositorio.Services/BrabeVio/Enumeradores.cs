namespace Repositorio.Services.BrabeVio
{
    public enum Enumeradores
    {
        enuAEStatusRequisicaoConsulta = 0,
        enuAEOrigem = 1,
        Primeiro = 2,
        Intermediario = 3,
        Finalizado_Sucesso = 4,
        Finalizado_Falha = 5,
        Finalizado_Parcial = 6,
        Embarcador = 7
    }
}
