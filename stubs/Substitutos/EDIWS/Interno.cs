// Substituto do serviço Interno do EDIWS do fabricante (DrateVio/EDIWS/Interno.asmx). O SolreZo só lhe pede os certificados
// digitais instalados no servidor do EDIWS: aqui são os do repositório pessoal do usuário que roda os substitutos (o número
// de série, o nome, o emissor e a validade de cada um). Nenhuma operação de licença é atendida: qualquer outra é recusada.
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Substitutos.EDIWS
{
    public class Interno : IServico
    {
        public string[] Caminhos => new[] { "/DrateVio/EDIWS/Interno.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            if (soap.Operacao != "GetCertificados")
            {
                soap.Falhar(pContexto, "Operação recusada: " + soap.Operacao);
                return;
            }
            var repositorio = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            repositorio.Open(OpenFlags.ReadOnly);
            var certificados = repositorio.Certificates.Cast<X509Certificate2>().Select(x => new XElement(soap.Namespace + "Certificado",
                new XElement(soap.Namespace + "NumeroSerie", x.SerialNumber), new XElement(soap.Namespace + "Nome", x.Subject),
                new XElement(soap.Namespace + "Emissor", x.Issuer), new XElement(soap.Namespace + "DataValidade", x.NotAfter.ToString("s")))).ToList();
            repositorio.Close();
            soap.ResponderConteudo(pContexto, certificados);
        }
    }
}
