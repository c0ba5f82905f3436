using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class WebService
    {
        public string DpvatRenavamVencimento(object pTokengerenciadoradocumentalveiculo, object pCodigorenavam, object p3)
        {
            throw new NotImplementedException();
        }

        public string IpvaRenavamVencimento(object pTokengerenciadoradocumentalveiculo, object pCodigorenavam, object p3)
        {
            throw new NotImplementedException();
        }
    }
}
