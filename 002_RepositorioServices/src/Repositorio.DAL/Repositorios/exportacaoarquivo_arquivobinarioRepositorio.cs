using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaoarquivo_arquivobinarioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaoarquivo_arquivobinario>
    {
        public exportacaoarquivo_arquivobinarioRepositorio()
        {
        }

        public exportacaoarquivo_arquivobinarioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Incluir(Repositorio.Entidades.Repositorios.exportacaoarquivo_arquivobinario pOEPArqBinario)
        {
            throw new NotImplementedException();
        }
    }
}
