namespace Repositorio.Entidades.BrabeVio.ConheceCargas
{
    public class DocumentoRecebido
    {
        public static string StatusDocumento { get; set; }
    }
}
