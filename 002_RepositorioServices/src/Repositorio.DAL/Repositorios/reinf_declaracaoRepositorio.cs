using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class reinf_declaracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.reinf_declaracao>
    {
        public reinf_declaracaoRepositorio()
        {
        }

        public reinf_declaracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.reinf_declaracao> BuscarDeclaracaoPendenteFechamento(int p1, int p2)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.reinf_declaracao> BuscarDeclaracaoPendentesV2Reinf()
        {
            throw new NotImplementedException();
        }
    }
}
