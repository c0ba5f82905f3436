namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    public class distDFeIntDistNSU
    {
        public string ultNSU { get; set; }
    }
}
