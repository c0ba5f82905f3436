namespace Repositorio.Entidades.BrabeVio.CYVELOR
{
    public class envPostProcessaFila
    {
        public object orders { get; set; }
    }
}
