namespace Repositorio.Util
{
    /// <summary>
    /// Situação do arquivo de uma exportação: 1 = aguardando envio.
    /// </summary>
    public static class Situacao
    {
        public const int Ativo = 1;
    }
}
