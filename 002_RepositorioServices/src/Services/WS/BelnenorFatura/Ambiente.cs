namespace Services.WS.BelnenorFatura
{
    public class Ambiente
    {
    }
}
