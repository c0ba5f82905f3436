namespace Repositorio.Entidades.SolreZo.Arquivo.Armazenamento
{
    public enum enumCriarPasta
    {
        POREMISSOR = 0,
        POREMITENTE = 1,
        POFATURA = 2
    }
}
