using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    /// <summary>
    /// Resposta JSON da API Directions do Google (só o que o cálculo de distância lê).
    /// </summary>
    public class RootObject
    {
        public List<Rota> routes { get; set; }
        public string status { get; set; }
        public string error_message { get; set; }

        public class Rota
        {
            public List<Trecho> legs { get; set; }
        }

        public class Trecho
        {
            public Valor distance { get; set; }
            public Valor duration { get; set; }
        }

        public class Valor
        {
            public int value { get; set; }
        }
    }
}
