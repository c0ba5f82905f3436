namespace Repositorio.Entidades.BrabeVio.DTO
{
    public class Autentic
    {
        public string xCNPJ { get; set; }
        public string xToken { get; set; }
    }
}
