using System;

namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class ITransacao
    {
        public object getContext()
        {
            throw new NotImplementedException();
        }
    }
}
