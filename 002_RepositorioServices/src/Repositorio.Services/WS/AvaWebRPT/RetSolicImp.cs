namespace Repositorio.Services.WS.AvaWebRPT
{
    /// <summary>
    /// Retorno do GerarPDF: a situação e um arquivo gerado por item de impressão.
    /// </summary>
    public class RetSolicImp
    {
        public enumStatusRetorno situacaoProcessamento { get; set; }
        public string mensagemRespota { get; set; }
        public RetImpItem[] retImpList { get; set; }
    }
}
