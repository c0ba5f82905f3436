/*
 * Empty class with no members, so it carries no data.
 */
namespace Services.WS.Sascar
{
    public class deltaTelemetriaDataChegada
    {
    }
}
