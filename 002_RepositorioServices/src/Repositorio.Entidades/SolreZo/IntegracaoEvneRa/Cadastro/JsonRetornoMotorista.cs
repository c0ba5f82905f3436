using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonRetornoMotorista
    {
        public List<object> erros { get; set; }
    }
}
