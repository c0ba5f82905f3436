namespace Services.WS.DMSe
{
    public class SituacaoLoteDmse
    {
        public static string Item5 { get; set; }
    }
}
