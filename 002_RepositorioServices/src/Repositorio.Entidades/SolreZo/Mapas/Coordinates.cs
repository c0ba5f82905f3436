namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class Coordinates
    {
        public Coordinates()
        {
        }

        public Coordinates(object pLatitude, object pLongitude)
        {
            latitude = pLatitude;
            longitude = pLongitude;
        }

        public Coordinates(object pSequenciapercurso, object pLatitude, object pLongitude)
        {
            sequenciapercurso = pSequenciapercurso;
            latitude = pLatitude;
            longitude = pLongitude;
        }

        public double distanciapontoorigem { get; set; }
        public int? sequenciapercurso { get; set; }
        public double latitude { get; set; }
        public string longitude { get; set; }
    }
}
