using System;

namespace Repositorio.Services.WS.Interno
{
    /// <summary>
    /// Certificado digital instalado no servidor do EDIWS.
    /// </summary>
    public class Certificado
    {
        public string NumeroSerie { get; set; }
        public string Nome { get; set; }
        public string Emissor { get; set; }
        public DateTime DataValidade { get; set; }
    }
}
