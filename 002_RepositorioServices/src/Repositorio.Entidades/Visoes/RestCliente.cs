using System;

namespace Repositorio.Entidades.Visoes
{
    public class RestCliente
    {
        public RestCliente()
        {
        }

        public RestCliente(object pEnderecows, object pPOST, string p3)
        {
        }

        public string postDados { get; set; }

        public Repositorio.Entidades.Relatorios.RestRetorno MakeRequest(Repositorio.DAL.Visoes.TipoClient pWebService)
        {
            throw new NotImplementedException();
        }
    }
}
