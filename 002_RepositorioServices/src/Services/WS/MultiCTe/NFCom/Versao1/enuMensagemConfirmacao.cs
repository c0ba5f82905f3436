/*
 * Sim is 1 and Nao is 2, so the default value 0 is neither.
 */
namespace Services.WS.MultiCTe.NFCom.Versao1
{
    public enum enuMensagemConfirmacao
    {
        Sim = 1,
        Nao = 2
    }
}
