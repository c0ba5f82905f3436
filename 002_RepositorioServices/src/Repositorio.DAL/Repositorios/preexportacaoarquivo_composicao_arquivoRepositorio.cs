using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class preexportacaoarquivo_composicao_arquivoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.preexportacaoarquivo_composicao_arquivo>
    {
        public preexportacaoarquivo_composicao_arquivoRepositorio()
        {
        }

        public preexportacaoarquivo_composicao_arquivoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Incluir(Repositorio.Entidades.Repositorios.preexportacaoarquivo_composicao_arquivo pPea)
        {
            throw new NotImplementedException();
        }
    }
}
