using System;

namespace Repositorio.DAL.Functions
{
    public class BasicHttpBinding_FreteTMSService
    {
        public BasicHttpBinding_FreteTMSService()
        {
        }

        public BasicHttpBinding_FreteTMSService(string pCURLWebService)
        {
        }

        public System.Net.WebProxy Proxy { get; set; }
        public string Url { get; set; }
        public int Timeout { get; set; }

        public Repositorio.Services.WS.Target.PagamentoAvulsoCartaoResponse RealizarPagamentoAvulsoCartao(Repositorio.Services.WS.Target.AutenticacaoRequest pAutenticacao, Repositorio.Services.WS.Target.PagamentoAvulsoCartaoRequest pEnvio)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Services.WS.Target.PagamentoAvulsoCartaoManualmenteResponse RealizarPagamentoAvulsoCartaoManualmente(Repositorio.Services.WS.Target.AutenticacaoRequest pAutenticacao, Repositorio.Services.WS.Target.PagamentoAvulsoCartaoManualmenteRequest pEnvio)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Services.WS.Target.ResultadoPaginadoBuscaPagamentoAvulsoCartaoResponse BuscarPagamentoAvulsoCartao(Repositorio.Services.WS.Target.AutenticacaoRequest pAutenticacao, Repositorio.Services.WS.Target.BuscaPagamentoAvulsoCartaoRequest pEnvio)
        {
            throw new NotImplementedException();
        }
    }
}
