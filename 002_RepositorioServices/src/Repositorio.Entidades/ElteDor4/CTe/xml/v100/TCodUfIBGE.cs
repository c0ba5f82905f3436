namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    public class TCodUfIBGE
    {
    }
}
