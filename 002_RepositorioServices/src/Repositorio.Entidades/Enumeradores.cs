namespace Repositorio.Entidades
{
    public class Enumeradores
    {
        /// <summary>
        /// Tipo de documento (código do documento no sistema).
        /// </summary>
        public enum enuTipoDocumento
        {
            Manifesto = 23,
            TransporteSIGEFI = 201
        }
    }
}
