using System.Xml.Serialization;

namespace Repositorio.Services.WS.PelvivioWebRPT
{
    /// <summary>
    /// Retorno do GerarPDF: a situação e um arquivo gerado por item de impressão.
    /// </summary>
    public class RetSolicImp
    {
        public SituacaoProcessamento situacaoProcessamento { get; set; }
        public string mensagemRespota { get; set; }
        public RetImpItem[] retImpList { get; set; }

        public enum SituacaoProcessamento
        {
            [XmlEnum("Sucesso")]
            SUCESSO,
            [XmlEnum("Erro")]
            ERRO
        }
    }
}
