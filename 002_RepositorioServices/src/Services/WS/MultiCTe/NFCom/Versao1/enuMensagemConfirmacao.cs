namespace Services.WS.MultiCTe.NFCom.Versao1
{
    public enum enuMensagemConfirmacao
    {
        Sim = 0,
        Nao = 1
    }
}
