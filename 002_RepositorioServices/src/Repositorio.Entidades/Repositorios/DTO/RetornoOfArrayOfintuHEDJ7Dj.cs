using System.Collections.Generic;

namespace Repositorio.Entidades.Repositorios.DTO
{
    public class RetornoOfArrayOfintuHEDJ7Dj
    {
        public bool Status { get; set; }
        public object Mensagem { get; set; }
        public List<int> Objeto { get; set; }
    }
}
