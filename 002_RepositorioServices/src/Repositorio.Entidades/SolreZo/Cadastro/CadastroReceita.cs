using System;

namespace Repositorio.Entidades.SolreZo.Cadastro
{
    public class CadastroReceita
    {
        public Cadastro toCadastro()
        {
            throw new NotImplementedException();
        }
    }
}
