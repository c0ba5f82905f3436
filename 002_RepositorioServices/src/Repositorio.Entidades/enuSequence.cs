namespace Repositorio.Entidades
{
    public enum enuSequence
    {
        arquivodigital = 0,
        logemailenviado = 1
    }
}
