namespace Services.WS.MultiCTe.CTe.Versao1
{
    public class CTe
    {
    }
}
