using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonRetornoEmbarcador
    {
        public List<object> erros { get; set; }
    }
}
